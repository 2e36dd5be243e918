namespace Salary.Reports
{
    using L = ReportLayout;

    /// <summary>
    /// The month's insurance list of one agreement (پیمان): one row per insured person from
    /// dbo.vSubInsurance, for the Year, Month, CompanyId and AgreementId parameters. The workshop's
    /// insurance number (CompanyInsuranceNo) is shown in the title.
    /// </summary>
    public partial class Insurace : Telerik.Reporting.Report
    {
        public Insurace()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the list is read.
            var columns = new (string Header, string Value, double Width, string Format)[]
            {
                ("نام و نام خانوادگی", "= Fields.FullName", 3.2D, null),
                ("کد ملی", "= Fields.NationalNo", 1.9D, null),
                ("شماره بیمه", "= Fields.InsuranceId", 1.7D, null),
                ("روزهای کارکرد", "= Fields.WorkDays", 1.1D, "{0:N0}"),
                ("دستمزد روزانه", "= Fields.DailyWage", 1.8D, "{0:N0}"),
                ("دستمزد ماهانه", "= Fields.MonthWage", 2D, "{0:N0}"),
                ("مزایا", "= Fields.Benefit", 1.7D, "{0:N0}"),
                ("مشمول بیمه", "= Fields.Mashmool", 2D, "{0:N0}"),
                ("جمع کل", "= Fields.Total", 2D, "{0:N0}"),
                ("سهم بیمه شده", "= Fields.EmployeeInsurance", 1.6D, "{0:N0}"),
            };
            var dataSource = L.Sql("sqlDataSource1", "WorkTime", "SELECT *\r\n  FROM [WorkTime].[dbo].[vSubInsurance]\r\nWHERE  Year = @Year and Month = @Month and CompanyId = @CompanyId and AgreementId = @AgreementId\r\nORDER BY Family, Name", "Year", "Month", "CompanyId", "AgreementId");
            L.List(this, "Insurace", 19D, "= \"لیست بیمه \" + Salary.Classes.PNumberTString.months[Parameters.Month.Value - 1] + \" \" + Parameters.Year.Value + \" - شماره کارگاه \" + Parameters.CompanyInsuranceNo.Value", dataSource, columns);
            this.ReportParameters.Add(L.Parameter("Year"));
            this.ReportParameters.Add(L.Parameter("Month"));
            this.ReportParameters.Add(L.Parameter("CompanyId"));
            this.ReportParameters.Add(L.Parameter("CompanyInsuranceNo", null));
            this.ReportParameters.Add(L.Parameter("AgreementId"));
        }
    }
}
