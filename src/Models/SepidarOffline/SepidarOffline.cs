/*
 * Plain data classes for invoices and their rows, monthly sales totals, fiscal years, and
 * id-plus-hash results. vTotalYearSell is the one bindable type: it raises change notifications
 * through ViewModelBase and keeps its months in an observable collection.
 */
using Salary.Classes;
using System;
using System.Collections.ObjectModel;
using Salary.Classes.Validators;
using System.Data.SqlClient;

namespace Salary.Models.SepidarOffline
{
    /// <summary>
    /// NetPrice is nullable while Price, Fee and Discount are not, so readers must handle a missing
    /// net value.
    /// </summary>
    public class InvoiceItems
    {
        public int InvoiceRef { get; set; }
        public int RowID { get; set; }
        public int ItemRef { get; set; }
        public string Code { get; set; }
        public decimal Quantity { get; set; }
        public decimal Fee { get; set; }
        public decimal Price { get; set; }
        public decimal Discount { get; set; }
        public Nullable<decimal> NetPrice { get; set; }
    }

    public class Invoices
    {
        public int InvoiceId { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public Nullable<decimal> NetPrice { get; set; }
        public string CustomerNo { get; set; }
    }

    /// <summary>
    /// Year and Month are always present, but every money total is a nullable long.
    /// </summary>
    public class vTotalMonthSell
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public Nullable<long> InvoicePriceBeforeTax { get; set; }
        public Nullable<long> NetInovicePrice { get; set; }
        public Nullable<long> ReturnedPriceBeforeTax { get; set; }
        public Nullable<long> ReturnedNetPrice { get; set; }
        public Nullable<long> NetPriceBeforeTax { get; set; }
        public Nullable<long> NetPrice { get; set; }
    }

    /// <summary>
    /// Each setter compares the new value with Equals and returns early, so OnPropertyChanged fires
    /// only on a real change. Two nullables without values compare equal, so assigning null over
    /// null raises nothing.
    /// </summary>
    public class vTotalYearSell : ViewModelBase
    {


        private int? _Year;
        private long? _InvoicePriceBeforeTax;
        private long? _NetInovicePrice;
        private long? _ReturnedPriceBeforeTax;
        private long? _ReturnedNetPrice;
        private long? _NetPriceBeforeTax;
        private long? _NetPrice;
        /// <summary>
        /// Unlike the nullable totals this is a plain int, so it starts at 0 and its setter
        /// compares with ==.
        /// </summary>
        private int _FiscalYearId;


        public int? Year
        {
            get { return _Year; }
            set
            {
                if (Equals(_Year, value)) return;
                _Year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        public long? InvoicePriceBeforeTax
        {
            get { return _InvoicePriceBeforeTax; }
            set
            {
                if (Equals(_InvoicePriceBeforeTax, value)) return;
                _InvoicePriceBeforeTax = value;
                OnPropertyChanged(nameof(InvoicePriceBeforeTax));
            }
        }

        public long? NetInovicePrice
        {
            get { return _NetInovicePrice; }
            set
            {
                if (Equals(_NetInovicePrice, value)) return;
                _NetInovicePrice = value;
                OnPropertyChanged(nameof(NetInovicePrice));
            }
        }

        public long? ReturnedPriceBeforeTax
        {
            get { return _ReturnedPriceBeforeTax; }
            set
            {
                if (Equals(_ReturnedPriceBeforeTax, value)) return;
                _ReturnedPriceBeforeTax = value;
                OnPropertyChanged(nameof(ReturnedPriceBeforeTax));
            }
        }

        public long? ReturnedNetPrice
        {
            get { return _ReturnedNetPrice; }
            set
            {
                if (Equals(_ReturnedNetPrice, value)) return;
                _ReturnedNetPrice = value;
                OnPropertyChanged(nameof(ReturnedNetPrice));
            }
        }

        public long? NetPriceBeforeTax
        {
            get { return _NetPriceBeforeTax; }
            set
            {
                if (Equals(_NetPriceBeforeTax, value)) return;
                _NetPriceBeforeTax = value;
                OnPropertyChanged(nameof(NetPriceBeforeTax));
            }
        }

        public long? NetPrice
        {
            get { return _NetPrice; }
            set
            {
                if (Equals(_NetPrice, value)) return;
                _NetPrice = value;
                OnPropertyChanged(nameof(NetPrice));
            }
        }


        public int FiscalYearId
        {
            get { return _FiscalYearId; }
            set
            {
                if (_FiscalYearId == value) return;
                _FiscalYearId = value;
                OnPropertyChanged(nameof(FiscalYearId));
            }
        }

        /// <summary>
        /// Assign through vTotalMonthSells rather than this field whenever bound views must be told
        /// of the change.
        /// </summary>
        public ObservableCollection<vTotalMonthSell> _vTotalMonthSells;
        public ObservableCollection<vTotalMonthSell> vTotalMonthSells
        {
            get { return _vTotalMonthSells; }
            set
            {
                // ObservableCollection does not override Equals, so this is reference equality. A
                // different collection with the same items still goes on to SetProperty.
                if (Equals(_vTotalMonthSells, value))
                    return;
                SetProperty(ref _vTotalMonthSells, value, nameof(vTotalMonthSells));
            }
        }
    }

    /// <summary>
    /// A fiscal year record with start and end dates plus creator and modifier ids and timestamps.
    /// </summary>
    public class FiscalYear
    {
        public int FiscalYearId { get; set; }
        public string Title { get; set; }
        public string Title_En { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public int Status { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
    }

    /// <summary>
    /// This and the three hash classes below each pair one id with a byte array. They have the same
    /// shape as the SepidarOnline Online*_Result types.
    /// </summary>
    public class HashFiscalYear_Result
    {
        public int FiscalYearId { get; set; }
        public byte[] Hash { get; set; }
    }

    public class HashItemStockSummary_Result
    {
        public int ItemStockSummaryId { get; set; }
        public byte[] Hash { get; set; }
    }

    public class HashItem_Result
    {
        public int ItemID { get; set; }
        public byte[] Hash { get; set; }
    }

    public class HashStock_Result
    {
        public int StockId { get; set; }
        public byte[] Hash { get; set; }
    }

   
}
