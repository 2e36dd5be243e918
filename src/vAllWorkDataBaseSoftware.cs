/*
 * Work entry that holds both a DateTime? GDate and a string Date, plus optional start and end
 * times as TimeSpan.
 */
namespace Salary
{
    using System;

    public partial class vAllWorkDataBaseSoftware
    {
        public int WorkType { get; set; }
        public int PersonId { get; set; }
        public DateTime? GDate { get; set; }
        public string Date { get; set; }
        public Nullable<System.TimeSpan> STime { get; set; }
        public Nullable<System.TimeSpan> ETime { get; set; }
    }
}
