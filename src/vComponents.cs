/*
 * Component record where sdate is a nullable DateTime and pDate is a separate string date; TypeId
 * and CompanyId are required.
 */
namespace Salary
{
    using System;
    
    public partial class vComponents
    {
        public int ID { get; set; }
        public string Serial { get; set; }
        public Nullable<System.DateTime> sdate { get; set; }
        public string type { get; set; }
        public string Description { get; set; }
        public string Explain { get; set; }
        public string pDate { get; set; }
        public int TypeId { get; set; }
        public int CompanyId { get; set; }
    }
}
