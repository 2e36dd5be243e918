namespace Salary
{
    using System;

    /// <summary>
    /// A component the customer bought (a warranty card's component), for the component picker
    /// of AddService.
    /// </summary>
    public partial class GetBoughtComponents_Result
    {
        public int ID { get; set; }
        public string Serial { get; set; }
        public string type { get; set; }
        public Nullable<DateTime> WarrantyEnd { get; set; }
    }
}
