/*
 * Service entry for a component, with nullable enter and exit dates and a required receipt number
 * and ID.
 */
namespace Salary
{
    using System;
    
    public partial class View_ServicesOfComponent
    {
        public string Serial { get; set; }
        public Nullable<System.DateTime> EnterDate { get; set; }
        public Nullable<System.DateTime> ExitDate { get; set; }
        public string Explain { get; set; }
        public int RecieptNo { get; set; }
        public int ID { get; set; }
        public string InternalExplain { get; set; }
    }
}
