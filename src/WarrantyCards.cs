namespace Salary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    /// <summary>
    /// Warranty card of a customer. As on FormalFactors, PropertyChanged.Fody weaves change
    /// notification into these setters, which AddWarrantyCardViewModel listens to.
    /// </summary>
    public partial class WarrantyCards : INotifyPropertyChanged
    {
        public WarrantyCards()
        {
            this.WarrantyCardsComponents = new HashSet<WarrantyCardsComponents>();
        }
    
        public int Id { get; set; }
        public int fkCustomerId { get; set; }
        public int fkModel { get; set; }
        public System.DateTime WarrantyStart { get; set; }
        public System.DateTime WarrantyEnd { get; set; }
        public bool showBuyerInReport { get; set; }
        public byte[] Card { get; set; }
    
        public virtual customers customers { get; set; }
        public virtual Products Products { get; set; }
        public virtual ICollection<WarrantyCardsComponents> WarrantyCardsComponents { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passing true adds the handler and false removes it.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
            {
                this.PropertyChanged += func;
            }
            else
            {
                this.PropertyChanged -= func;
            }
        }
    }
}
