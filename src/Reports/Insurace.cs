namespace Salary.Reports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The month's insurance list of one agreement (پیمان): one row per insured person from
    /// dbo.vSubInsurance, for the Year, Month, CompanyId and AgreementId parameters. The workshop's
    /// insurance number (CompanyInsuranceNo) is shown in the title.
    /// </summary>
    public partial class Insurace : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.Table table1;

        public Insurace()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the list is read.
            var columns = new[]
            {
                new { Header = "نام و نام خانوادگی", Value = "= Fields.FullName", Format = (string)null, Width = 3.2D },
                new { Header = "کد ملی", Value = "= Fields.NationalNo", Format = (string)null, Width = 1.9D },
                new { Header = "شماره بیمه", Value = "= Fields.InsuranceId", Format = (string)null, Width = 1.7D },
                new { Header = "روزهای کارکرد", Value = "= Fields.WorkDays", Format = "{0:N0}", Width = 1.1D },
                new { Header = "دستمزد روزانه", Value = "= Fields.DailyWage", Format = "{0:N0}", Width = 1.8D },
                new { Header = "دستمزد ماهانه", Value = "= Fields.MonthWage", Format = "{0:N0}", Width = 2D },
                new { Header = "مزایا", Value = "= Fields.Benefit", Format = "{0:N0}", Width = 1.7D },
                new { Header = "مشمول بیمه", Value = "= Fields.Mashmool", Format = "{0:N0}", Width = 2D },
                new { Header = "جمع کل", Value = "= Fields.Total", Format = "{0:N0}", Width = 2D },
                new { Header = "سهم بیمه شده", Value = "= Fields.EmployeeInsurance", Format = "{0:N0}", Width = 1.6D },
            };
            TableGroup detailTableGroup = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
            ReportParameter reportParameter2 = new ReportParameter();
            ReportParameter reportParameter3 = new ReportParameter();
            ReportParameter reportParameter4 = new ReportParameter();
            ReportParameter reportParameter5 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxTitle = new TextBox();
            this.table1 = new Table();
            this.sqlDataSource1 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(2D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxTitle,
            this.table1});
            this.detail.Name = "detail";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Docking = DockingStyle.Top;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            this.textBoxTitle.Value = "= \"لیست بیمه \" + Salary.Classes.PNumberTString.months[Parameters.Month.Value - 1] + \" \" + Parameters.Year.Value + \" - شماره کارگاه \" + Parameters.CompanyInsuranceNo.Value";
            // 
            // table1
            // 
            this.table1.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            for (int i = 0; i < columns.Length; i++)
            {
                var header = new TextBox
                {
                    Name = "textBoxHeader" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(0.8D)),
                    StyleName = "Header",
                    Value = columns[i].Header
                };
                var cell = new TextBox
                {
                    Name = "textBoxValue" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(0.6D)),
                    StyleName = "Text",
                    Format = columns[i].Format,
                    Value = columns[i].Value
                };
                this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Cm(columns[i].Width)));
                this.table1.ColumnGroups.Add(new TableGroup { Name = "group" + i, ReportItem = header });
                this.table1.Body.SetCellContent(0, i, cell);
                this.table1.Items.AddRange(new ReportItemBase[] { header, cell });
            }
            detailTableGroup.Groupings.Add(new Grouping(null));
            detailTableGroup.Name = "detailTableGroup";
            this.table1.RowGroups.Add(detailTableGroup);
            this.table1.DataSource = this.sqlDataSource1;
            this.table1.Location = new PointU(Unit.Cm(0D), Unit.Cm(1D));
            this.table1.Name = "table1";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.WorkTime";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Year", System.Data.DbType.Int32, "= Parameters.Year.Value"));
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Month", System.Data.DbType.Int32, "= Parameters.Month.Value"));
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@CompanyId", System.Data.DbType.Int32, "= Parameters.CompanyId.Value"));
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@AgreementId", System.Data.DbType.Int32, "= Parameters.AgreementId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT *\r\n  FROM [WorkTime].[dbo].[vSubInsurance]\r\nWHERE  Year = @Year and Month = @Month and CompanyId = @CompanyId and AgreementId = @AgreementId\r\nORDER BY Family, Name";
            // 
            // Insurace
            // 
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "Insurace";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "Year";
            reportParameter1.Type = ReportParameterType.Integer;
            reportParameter2.Name = "Month";
            reportParameter2.Type = ReportParameterType.Integer;
            reportParameter3.Name = "CompanyId";
            reportParameter3.Type = ReportParameterType.Integer;
            reportParameter4.Name = "CompanyInsuranceNo";
            reportParameter5.Name = "AgreementId";
            reportParameter5.Type = ReportParameterType.Integer;
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            this.ReportParameters.Add(reportParameter5);
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.BorderStyle.Default = BorderType.Solid;
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(9D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule2.Style.BorderStyle.Default = BorderType.Solid;
            styleRule2.Style.Font.Name = "IRANSansX";
            styleRule2.Style.Font.Size = Unit.Point(8D);
            styleRule2.Style.TextAlign = HorizontalAlign.Center;
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1,
            styleRule2});
            this.Width = Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
