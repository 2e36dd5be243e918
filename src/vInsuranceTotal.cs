namespace Salary
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    public partial class vInsuranceTotal : INotifyPropertyChanged
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int CompanyId { get; set; }
        public Nullable<int> NoRecords { get; set; }
        public Nullable<decimal> TotalMashmool { get; set; }
        public Nullable<decimal> TotalTotal { get; set; }
        public Nullable<decimal> TotalEmployerInsurance { get; set; }
        public Nullable<decimal> TotalEmployeeInsurance { get; set; }
        public Nullable<decimal> TotalUnemploymentInsurance { get; set; }
        public Nullable<decimal> TotalInsurance { get; set; }
    
        private ObservableCollection<vSubInsuranceTotal> _SubInsuranceTotal;
        /// <summary>
        /// Not a column. InsuranceListViewModel.FillHierarchy fills it with the month's
        /// vSubInsuranceTotal rows when the row is expanded; null means not loaded yet. Setting it
        /// raises PropertyChanged so an already expanded child grid picks up the rows.
        /// </summary>
        public ObservableCollection<vSubInsuranceTotal> SubInsuranceTotal
        {
            get { return _SubInsuranceTotal; }
            set
            {
                if (Equals(_SubInsuranceTotal, value))
                    return;
                _SubInsuranceTotal = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SubInsuranceTotal)));
            }
        }
    
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
