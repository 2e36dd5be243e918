/*
 * One ink use or sale by a customer: the ink, the purpose, the cost and the date, with an optional
 * invoice number.
 */
namespace Salary
{
    using System;
    
    public partial class InkUseAndSell
    {
        public int ID { get; set; }
        public int fkCustomerId { get; set; }
        public int fkInkID { get; set; }
        public int fkPurposeID { get; set; }
        public int Cost { get; set; }
        public System.DateTime UseDate { get; set; }
        public Nullable<int> factorNo { get; set; }
    
        public virtual customers customers { get; set; }
    }
}
