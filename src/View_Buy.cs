/*
 * Flat record that joins card, component, customer and warranty fields; it holds data only.
 */
namespace Salary
{
    using System;

    public partial class View_Buy
    {
        public int Id { get; set; }
        public int CardId { get; set; }
        public int ComponentId { get; set; }
        public int TypeId { get; set; }
        /// <summary>
        /// CampanyName, customerID, CustomerNo and MasterComanyId have the same names and types as
        /// in vCustomersShort.
        /// </summary>
        public string CampanyName { get; set; }
        public int customerID { get; set; }
        public int CustomerNo { get; set; }
        public string CardExplain { get; set; }
        public string ComponentExplain { get; set; }
        public string Serial { get; set; }
        public Nullable<System.DateTime> sdate { get; set; }
        public string type { get; set; }
        public Nullable<System.DateTime> InstallDate { get; set; }
        /// <summary>
        /// WarrantyStart is the only required date here; sdate, InstallDate and WarrantyEnd may be
        /// null.
        /// </summary>
        public System.DateTime WarrantyStart { get; set; }
        public Nullable<System.DateTime> WarrantyEnd { get; set; }
        public int MasterComanyId { get; set; }
    }
}
