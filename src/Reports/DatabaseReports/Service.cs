namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The after-sales service receipt: the customer, the receipt's shown number, its entrance and
    /// exit dates and explanation (dbo.tbl_ServiceHeader), then one row per serviced component
    /// (dbo.tbl_Services with the component's serial), for the HeaderId parameter.
    /// </summary>
    public partial class Service : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.SqlDataSource sqlDataSource2;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.TextBox textBoxCustomer;
        private Telerik.Reporting.TextBox textBoxDates;
        private Telerik.Reporting.TextBox textBoxExplain;
        private Telerik.Reporting.Table table1;

        public Service()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the receipt is read.
            var columns = new[]
            {
                new { Header = "سریال", Value = "= Fields.Serial", Width = 4D },
                new { Header = "شرح", Value = "= Fields.Explain", Width = 12D },
                new { Header = "گارانتی", Value = "= IIf(Fields.IsWarranty, \"دارد\", \"ندارد\")", Width = 3D },
            };
            TableGroup detailTableGroup = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxTitle = new TextBox();
            this.textBoxCustomer = new TextBox();
            this.textBoxDates = new TextBox();
            this.textBoxExplain = new TextBox();
            this.table1 = new Table();
            this.sqlDataSource1 = new SqlDataSource();
            this.sqlDataSource2 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(5D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxTitle,
            this.textBoxCustomer,
            this.textBoxDates,
            this.textBoxExplain,
            this.table1});
            this.detail.Name = "detail";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            this.textBoxTitle.Value = "= \"رسید خدمات پس از فروش شماره \" + Fields.ShownId";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.9D));
            this.textBoxCustomer.Name = "textBoxCustomer";
            this.textBoxCustomer.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.7D));
            this.textBoxCustomer.StyleName = "Text";
            this.textBoxCustomer.Value = "= \"مشتری: \" + Fields.CustomerNo + \" - \" + Fields.CampanyName";
            // 
            // textBoxDates
            // 
            this.textBoxDates.Location = new PointU(Unit.Cm(0D), Unit.Cm(1.7D));
            this.textBoxDates.Name = "textBoxDates";
            this.textBoxDates.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.7D));
            this.textBoxDates.StyleName = "Text";
            this.textBoxDates.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBoxDates.Value = "= \"تاریخ ورود: \" + Format(\"{0:yyyy/MM/dd}\", Fields.EnterDate) + \"   تاریخ خروج: \" + Format(\"{0:yyyy/MM/dd}\", Fields.ExitDate)";
            // 
            // textBoxExplain
            // 
            this.textBoxExplain.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.5D));
            this.textBoxExplain.Name = "textBoxExplain";
            this.textBoxExplain.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.7D));
            this.textBoxExplain.StyleName = "Text";
            this.textBoxExplain.Value = "= Fields.Explain";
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
                    StyleName = "Cell",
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
            this.table1.DataSource = this.sqlDataSource2;
            this.table1.Location = new PointU(Unit.Cm(0D), Unit.Cm(3.5D));
            this.table1.Name = "table1";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@HeaderId", System.Data.DbType.Int32, "= Parameters.HeaderId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT h.ShownId, h.EnterDate, h.ExitDate, h.Explain, c.CustomerNo, c.CampanyName\r\n  FROM [dbo].[tbl_ServiceHeader] h\r\n  LEFT JOIN [dbo].[customers] c ON c.customerID = h.fkCustomerId\r\nWHERE  h.pkServiceHeadId = @HeaderId";
            // 
            // sqlDataSource2
            // 
            this.sqlDataSource2.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource2.Name = "sqlDataSource2";
            this.sqlDataSource2.Parameters.Add(new SqlDataSourceParameter("@HeaderId", System.Data.DbType.Int32, "= Parameters.HeaderId.Value"));
            this.sqlDataSource2.SelectCommand = "SELECT s.Explain, ISNULL(s.IsWarranty, 0) AS IsWarranty, m.Serial\r\n  FROM [dbo].[tbl_Services] s\r\n  LEFT JOIN [dbo].[Component] m ON m.ID = s.fkComponentID\r\nWHERE  s.fkHeaderID = @HeaderId\r\nORDER BY s.ID";
            // 
            // Service
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "Service";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A5;
            reportParameter1.Name = "HeaderId";
            reportParameter1.Type = ReportParameterType.Integer;
            this.ReportParameters.Add(reportParameter1);
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            StyleRule styleRule3 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(10D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule2.Style.Font.Name = "IRANSansX";
            styleRule2.Style.Font.Size = Unit.Point(9D);
            styleRule2.Style.TextAlign = HorizontalAlign.Right;
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Cell")});
            styleRule3.Style.BorderStyle.Default = BorderType.Solid;
            styleRule3.Style.Font.Name = "IRANSansX";
            styleRule3.Style.Font.Size = Unit.Point(9D);
            styleRule3.Style.TextAlign = HorizontalAlign.Center;
            styleRule3.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3});
            this.Width = Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
