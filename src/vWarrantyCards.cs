/*
 * Flat row that combines a warranty card's keys and warranty dates with text columns such as
 * Model, Category, Installer and Transferee, plus a customer number.
 */
namespace Salary
{
    using System;
    
    public class vWarrantyCards
    {
        public int Id { get; set; }
        public int fkCustomerId { get; set; }
        public System.DateTime WarrantyStart { get; set; }
        public System.DateTime WarrantyEnd { get; set; }
        public int fkModel { get; set; }
        public bool showBuyerInReport { get; set; }
        public string CampanyName { get; set; }
        public string Model { get; set; }
        public string Category { get; set; }
        public int CustomerNo { get; set; }
        /// <summary>
        /// InstallDate and HasCard may be null, whereas WarrantyStart and WarrantyEnd always hold a
        /// value.
        /// </summary>
        public Nullable<System.DateTime> InstallDate { get; set; }
        public string Transferee { get; set; }
        public string Installer { get; set; }
        public Nullable<bool> HasCard { get; set; }
        public string Explain { get; set; }
        public int MasterComanyId { get; set; }
    }
}
