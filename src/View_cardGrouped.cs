/*
 * Record pairing a long pkId and a person id with a nullable date and a required datetime.
 */
namespace Salary
{
    using System;
    
    public partial class View_cardGrouped
    {
        public long pkId { get; set; }
        public int fkPersonId { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public System.DateTime datetime { get; set; }
    }
}
