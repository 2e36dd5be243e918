using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.ComponentModel;
using System.Linq;

namespace Salary
{
    #region Database

    public class DatabaseEntities : DbContext
    {
        public DatabaseEntities()
            : base("name=DatabaseEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<AccountNumbers> AccountNumbers { get; set; }
        public virtual DbSet<Addresses> Addresses { get; set; }
        public virtual DbSet<ChequeBooks> ChequeBooks { get; set; }
        public virtual DbSet<Cheques> Cheques { get; set; }
        public virtual DbSet<Component> Component { get; set; }
        public virtual DbSet<Countries> Countries { get; set; }
        public virtual DbSet<customers> customers { get; set; }
        public virtual DbSet<DocumentsTypes> DocumentsTypes { get; set; }
        public virtual DbSet<FormalBuyGoods> FormalBuyGoods { get; set; }
        public virtual DbSet<FormalBuyInvoiceHeader> FormalBuyInvoiceHeader { get; set; }
        public virtual DbSet<FormalBuyInvoices> FormalBuyInvoices { get; set; }
        public virtual DbSet<FormalGoods> FormalGoods { get; set; }
        public virtual DbSet<InkSellCategory> InkSellCategory { get; set; }
        public virtual DbSet<InkUseAndSell> InkUseAndSell { get; set; }
        public virtual DbSet<InkUseType> InkUseType { get; set; }
        public virtual DbSet<Ostan> Ostan { get; set; }
        public virtual DbSet<Payments> Payments { get; set; }
        public virtual DbSet<Queries> Queries { get; set; }
        public virtual DbSet<SentSMS> SentSMS { get; set; }
        public virtual DbSet<Shahrestan> Shahrestan { get; set; }
        public virtual DbSet<SMSTypes> SMSTypes { get; set; }
        public virtual DbSet<tbl_Archieves> tbl_Archieves { get; set; }
        public virtual DbSet<tbl_BarbariLocation> tbl_BarbariLocation { get; set; }
        public virtual DbSet<tbl_CustomerStatus> tbl_CustomerStatus { get; set; }
        public virtual DbSet<tbl_CustomerType> tbl_CustomerType { get; set; }
        public virtual DbSet<tbl_CustomSMSs> tbl_CustomSMSs { get; set; }
        public virtual DbSet<tbl_Door2doorServices> tbl_Door2doorServices { get; set; }
        public virtual DbSet<tbl_ServiceHeader> tbl_ServiceHeader { get; set; }
        public virtual DbSet<tbl_Services> tbl_Services { get; set; }
        public virtual DbSet<Transfers> Transfers { get; set; }
        public virtual DbSet<type> type { get; set; }
        public virtual DbSet<TypeMainCategory> TypeMainCategory { get; set; }
        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<FormalBuyInvoiceView> FormalBuyInvoiceView { get; set; }
        public virtual DbSet<PaymentsView> PaymentsView { get; set; }
        public virtual DbSet<SMSView> SMSView { get; set; }
        public virtual DbSet<ChequeView> ChequeView { get; set; }
        public virtual DbSet<View_ServicesOfComponent> View_ServicesOfComponent { get; set; }
        public virtual DbSet<CustomersPaymentHistory> CustomersPaymentHistory { get; set; }
        public virtual DbSet<PermissionOfUser> PermissionOfUser { get; set; }
        public virtual DbSet<UserPermissions> UserPermissions { get; set; }
        public virtual DbSet<TransfersPost> TransfersPost { get; set; }
        public virtual DbSet<GeneratedSerials> GeneratedSerials { get; set; }
        public virtual DbSet<TransfersMothods> TransfersMothods { get; set; }
        public virtual DbSet<Products> Products { get; set; }
        public virtual DbSet<ProductsCategories> ProductsCategories { get; set; }
        public virtual DbSet<vComponents> vComponents { get; set; }
        public virtual DbSet<WarrantyCardsComponents> WarrantyCardsComponents { get; set; }
        public virtual DbSet<WarrantyCards> WarrantyCards { get; set; }
        public virtual DbSet<View_Buy> View_Buy { get; set; }
        public virtual DbSet<FormalFactors> FormalFactors { get; set; }
        public virtual DbSet<FormalFactorView> FormalFactorView { get; set; }
        public virtual DbSet<FormalFactorViewCanceled> FormalFactorViewCanceled { get; set; }
        public virtual DbSet<vWarrantyCards> vWarrantyCards { get; set; }
        public virtual DbSet<tCompany> tCompany { get; set; }
        public virtual DbSet<Documents> Documents { get; set; }
        public virtual DbSet<DocumentsView> DocumentsView { get; set; }
        public virtual DbSet<FormalGoodsUnitOfMeasurement> FormalGoodsUnitOfMeasurement { get; set; }
        public virtual DbSet<FormalFactorsReport> FormalFactorsReport { get; set; }
        public virtual DbSet<tbl_OmegaFormalHeader> tbl_OmegaFormalHeader { get; set; }
        public virtual DbSet<FormalFactorHeaders> FormalFactorHeaders { get; set; }
        public virtual DbSet<FormalInvoiceSendToTax> FormalInvoiceSendToTax { get; set; }
        public virtual DbSet<FormalGoodsSepidar> FormalGoodsSepidar { get; set; }
        public virtual DbSet<vDocumentType> vDocumentType { get; set; }
        public virtual DbSet<tMelliPayamak> tMelliPayamak { get; set; }
        public virtual DbSet<ConfidentialityLevel> ConfidentialityLevel { get; set; }
        public virtual DbSet<tInvoicePattern> tInvoicePattern { get; set; }
        public virtual DbSet<tInvoicePaymentType> tInvoicePaymentType { get; set; }
        public virtual DbSet<vCustomersShort> vCustomersShort { get; set; }
        public virtual DbSet<tTaxInvoiceNumbers> tTaxInvoiceNumbers { get; set; }
        public virtual DbSet<FormalFactorTotalAgreement> FormalFactorTotalAgreement { get; set; }
        public virtual DbSet<UserVariables> UserVariables { get; set; }

        [DbFunction("DatabaseEntities", "FormalFactorsDisplay")]
        public virtual IQueryable<FormalFactorsDisplay_Result> FormalFactorsDisplay(Nullable<int> headerID)
        {
            var headerIDParameter = headerID.HasValue ?
                new ObjectParameter("headerID", headerID) :
                new ObjectParameter("headerID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<FormalFactorsDisplay_Result>("[DatabaseEntities].[FormalFactorsDisplay](@headerID)", headerIDParameter);
        }

        [DbFunction("DatabaseEntities", "GetBoughtComponents")]
        public virtual IQueryable<GetBoughtComponents_Result> GetBoughtComponents(Nullable<int> customerId)
        {
            var customerIdParameter = customerId.HasValue ?
                new ObjectParameter("customerId", customerId) :
                new ObjectParameter("customerId", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetBoughtComponents_Result>("[DatabaseEntities].[GetBoughtComponents](@customerId)", customerIdParameter);
        }

        public virtual ObjectResult<Nullable<long>> GetNextServicesId()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<long>>("GetNextServicesId");
        }

        public virtual int sp_upgraddiagrams()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_upgraddiagrams");
        }

        public virtual ObjectResult<Nullable<int>> GetformalFactorsId(Nullable<bool> isReturnInvoice, Nullable<int> masterCompanyId)
        {
            var isReturnInvoiceParameter = isReturnInvoice.HasValue ?
                new ObjectParameter("isReturnInvoice", isReturnInvoice) :
                new ObjectParameter("isReturnInvoice", typeof(bool));

            var masterCompanyIdParameter = masterCompanyId.HasValue ?
                new ObjectParameter("masterCompanyId", masterCompanyId) :
                new ObjectParameter("masterCompanyId", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("GetformalFactorsId", isReturnInvoiceParameter, masterCompanyIdParameter);
        }

        public virtual int DeleteLastFormalInvoice(Nullable<bool> isReturnInvoice, Nullable<int> masterCompanyId)
        {
            var isReturnInvoiceParameter = isReturnInvoice.HasValue ?
                new ObjectParameter("isReturnInvoice", isReturnInvoice) :
                new ObjectParameter("isReturnInvoice", typeof(bool));

            var masterCompanyIdParameter = masterCompanyId.HasValue ?
                new ObjectParameter("masterCompanyId", masterCompanyId) :
                new ObjectParameter("masterCompanyId", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("DeleteLastFormalInvoice", isReturnInvoiceParameter, masterCompanyIdParameter);
        }

        [DbFunction("DatabaseEntities", "GetMissedFormalSellInvoices")]
        public virtual IQueryable<Nullable<int>> GetMissedFormalSellInvoices(Nullable<int> masterCompanyId)
        {
            var masterCompanyIdParameter = masterCompanyId.HasValue ?
                new ObjectParameter("masterCompanyId", masterCompanyId) :
                new ObjectParameter("masterCompanyId", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<Nullable<int>>("[DatabaseEntities].[GetMissedFormalSellInvoices](@masterCompanyId)", masterCompanyIdParameter);
        }

        [DbFunction("DatabaseEntities", "BuyVATReport")]
        public virtual IQueryable<BuyVATReport_Result> BuyVATReport(Nullable<System.DateTime> fromDate, Nullable<System.DateTime> toDate, Nullable<bool> hasBrokerage, Nullable<int> masterCompanyId)
        {
            var fromDateParameter = fromDate.HasValue ?
                new ObjectParameter("fromDate", fromDate) :
                new ObjectParameter("fromDate", typeof(System.DateTime));

            var toDateParameter = toDate.HasValue ?
                new ObjectParameter("toDate", toDate) :
                new ObjectParameter("toDate", typeof(System.DateTime));

            var hasBrokerageParameter = hasBrokerage.HasValue ?
                new ObjectParameter("hasBrokerage", hasBrokerage) :
                new ObjectParameter("hasBrokerage", typeof(bool));

            var masterCompanyIdParameter = masterCompanyId.HasValue ?
                new ObjectParameter("masterCompanyId", masterCompanyId) :
                new ObjectParameter("masterCompanyId", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<BuyVATReport_Result>("[DatabaseEntities].[BuyVATReport](@fromDate, @toDate, @hasBrokerage, @masterCompanyId)", fromDateParameter, toDateParameter, hasBrokerageParameter, masterCompanyIdParameter);
        }

        [DbFunction("DatabaseEntities", "SellVATReport")]
        public virtual IQueryable<SellVATReport_Result> SellVATReport(Nullable<System.DateTime> fromDate, Nullable<System.DateTime> toDate, Nullable<bool> isReturnOnSalesInvoice, Nullable<int> masterCompanyId)
        {
            var fromDateParameter = fromDate.HasValue ?
                new ObjectParameter("fromDate", fromDate) :
                new ObjectParameter("fromDate", typeof(System.DateTime));

            var toDateParameter = toDate.HasValue ?
                new ObjectParameter("toDate", toDate) :
                new ObjectParameter("toDate", typeof(System.DateTime));

            var isReturnOnSalesInvoiceParameter = isReturnOnSalesInvoice.HasValue ?
                new ObjectParameter("isReturnOnSalesInvoice", isReturnOnSalesInvoice) :
                new ObjectParameter("isReturnOnSalesInvoice", typeof(bool));

            var masterCompanyIdParameter = masterCompanyId.HasValue ?
                new ObjectParameter("masterCompanyId", masterCompanyId) :
                new ObjectParameter("masterCompanyId", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<SellVATReport_Result>("[DatabaseEntities].[SellVATReport](@fromDate, @toDate, @isReturnOnSalesInvoice, @masterCompanyId)", fromDateParameter, toDateParameter, isReturnOnSalesInvoiceParameter, masterCompanyIdParameter);
        }

        [DbFunction("DatabaseEntities", "FormalInvoiceTotalForTax")]
        public virtual IQueryable<FormalInvoiceTotalForTax_Result> FormalInvoiceTotalForTax(Nullable<int> company, Nullable<bool> isReturnInvoice, Nullable<bool> isCanceled)
        {
            var companyParameter = company.HasValue ?
                new ObjectParameter("company", company) :
                new ObjectParameter("company", typeof(int));

            var isReturnInvoiceParameter = isReturnInvoice.HasValue ?
                new ObjectParameter("isReturnInvoice", isReturnInvoice) :
                new ObjectParameter("isReturnInvoice", typeof(bool));

            var isCanceledParameter = isCanceled.HasValue ?
                new ObjectParameter("isCanceled", isCanceled) :
                new ObjectParameter("isCanceled", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<FormalInvoiceTotalForTax_Result>("[DatabaseEntities].[FormalInvoiceTotalForTax](@company, @isReturnInvoice, @isCanceled)", companyParameter, isReturnInvoiceParameter, isCanceledParameter);
        }
    }

    #endregion Database

    #region EF Tables

    public class Documents : INotifyPropertyChanged
    {
        private int __pkId;

        private int __ShownId;

        private string __Title;

        private int __fkTypeId;

        private System.DateTime __Date;

        private bool __Revoked;

        private string __FileExtension;

        private string __TrackingNumber;

        private string __Explain;

        private int __ConfidentialityLevelId;

        private byte[] __RowVersion;

        private DocumentsTypes __DocumentsTypes;

        private ConfidentialityLevel __ConfidentialityLevel;

        public int pkId { get { return __pkId; } set { if (__pkId == value) { return; } __pkId = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(pkId))); } }
        public int ShownId { get { return __ShownId; } set { if (__ShownId == value) { return; } __ShownId = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(ShownId))); } }
        public string Title { get { return __Title; } set { if (string.Equals(__Title, value, StringComparison.Ordinal)) { return; } __Title = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(Title))); } }
        public int fkTypeId { get { return __fkTypeId; } set { if (__fkTypeId == value) { return; } __fkTypeId = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(fkTypeId))); } }
        public System.DateTime Date { get { return __Date; } set { if (System.DateTime.Equals(__Date, value)) { return; } __Date = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(Date))); } }
        public bool Revoked { get { return __Revoked; } set { if (__Revoked == value) { return; } __Revoked = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(Revoked))); } }
        public string FileExtension { get { return __FileExtension; } set { if (string.Equals(__FileExtension, value, StringComparison.Ordinal)) { return; } __FileExtension = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(FileExtension))); } }
        public string TrackingNumber { get { return __TrackingNumber; } set { if (string.Equals(__TrackingNumber, value, StringComparison.Ordinal)) { return; } __TrackingNumber = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(TrackingNumber))); } }
        public string Explain { get { return __Explain; } set { if (string.Equals(__Explain, value, StringComparison.Ordinal)) { return; } __Explain = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(Explain))); } }
        public int ConfidentialityLevelId { get { return __ConfidentialityLevelId; } set { if (__ConfidentialityLevelId == value) { return; } __ConfidentialityLevelId = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(ConfidentialityLevelId))); } }
        public byte[] RowVersion { get { return __RowVersion; } set { if (Equals(__RowVersion, value)) { return; } __RowVersion = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(RowVersion))); } }
        public virtual DocumentsTypes DocumentsTypes { get { return __DocumentsTypes; } set { if (Equals(__DocumentsTypes, value)) { return; } __DocumentsTypes = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(DocumentsTypes))); } }
        public virtual ConfidentialityLevel ConfidentialityLevel { get { return __ConfidentialityLevel; } set { if (Equals(__ConfidentialityLevel, value)) { return; } __ConfidentialityLevel = value; NotifyPropertiesChanged(new PropertyChangedEventArgs(nameof(ConfidentialityLevel))); } }
        public event PropertyChangedEventHandler PropertyChanged; [System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0"), System.Diagnostics.DebuggerNonUserCode] protected void NotifyPropertiesChanged(PropertyChangedEventArgs eventArgs) { var handler = PropertyChanged; if (handler != null) { handler(this, eventArgs); } }
    }

    public class DocumentsTypes
    {
        public DocumentsTypes()
        {
            this.Documents = new HashSet<Documents>();
        }

        public int DocumentTypeId { get; set; }
        public string Description { get; set; }
        public int CompanyId { get; set; }
        public byte[] RowVersion { get; set; }

        public virtual tCompany tCompany { get; set; }
        public virtual ICollection<Documents> Documents { get; set; }
    }

    public class DocumentsView
    {
        public int pkId { get; set; }
        public int ShownId { get; set; }
        public string Title { get; set; }
        public System.DateTime Date { get; set; }
        public bool Revoked { get; set; }
        public string FileExtension { get; set; }
        public string TrackingNumber { get; set; }
        public string Type { get; set; }
        public int TypeId { get; set; }
        public string Explain { get; set; }
        public int CompanyId { get; set; }
        public int CofidentailityLevelId { get; set; }
        public string CofidentailityLevel { get; set; }
    }

    public class FormalBuyGoods
    {
        public FormalBuyGoods()
        {
            this.FormalBuyInvoices = new HashSet<FormalBuyInvoices>();
        }

        public int pkId { get; set; }
        public string FormalName { get; set; }
        public string Description { get; set; }
        public Nullable<int> BuyPhi { get; set; }
        public int CompanyId { get; set; }

        public virtual ICollection<FormalBuyInvoices> FormalBuyInvoices { get; set; }
        public virtual tCompany tCompany { get; set; }
    }

    public class FormalBuyInvoiceHeader
    {
        public FormalBuyInvoiceHeader()
        {
            this.FormalBuyInvoices = new HashSet<FormalBuyInvoices>();
        }

        public int pkId { get; set; }
        public int fkCustomerId { get; set; }
        public System.DateTime Date { get; set; }
        public string Explain { get; set; }
        public Nullable<int> BuyInvoiceNo { get; set; }
        public bool HasBrokerage { get; set; }

        public virtual customers customers { get; set; }
        public virtual ICollection<FormalBuyInvoices> FormalBuyInvoices { get; set; }
    }

    public class FormalBuyInvoices
    {
        public int pkId { get; set; }
        public int fkHeaderID { get; set; }
        public int fkGoodId { get; set; }
        public int Count { get; set; }
        public long Phi { get; set; }
        public int Discount { get; set; }
        public int Tax { get; set; }
        public int Charges { get; set; }

        public virtual FormalBuyGoods FormalBuyGoods { get; set; }
        public virtual FormalBuyInvoiceHeader FormalBuyInvoiceHeader { get; set; }
    }

    public class FormalBuyInvoiceView
    {
        public int pkId { get; set; }
        public System.DateTime Date { get; set; }
        public string Explain { get; set; }
        public int fkCustomerId { get; set; }
        public string CampanyName { get; set; }
        public int CustomerNo { get; set; }
        public Nullable<int> BuyInvoiceNo { get; set; }
        public Nullable<long> TotalAfterTax { get; set; }
        public int MasterComanyId { get; set; }
    }

    #endregion EF Tables

    #region SPs
    public class DisplaySalaries_Result
    {
        public int pkID { get; set; }
        public int fkPerson { get; set; }
        public int PersonalNumber { get; set; }
        public string FullName { get; set; }
        public int Year { get; set; }
        public string Month { get; set; }
        public Nullable<int> Additions { get; set; }
        public Nullable<int> Deductions { get; set; }
        public Nullable<int> Total { get; set; }
        public string Mobile { get; set; }
        public string BankAccount { get; set; }
    }

    #endregion SPs

}
