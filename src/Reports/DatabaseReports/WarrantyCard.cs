namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// A warranty card: its number, model, category and warranty period from dbo.vWarrantyCards,
    /// the buyer only when the card's showBuyerInReport is set, and one row per serial of the
    /// card's components, for the HeaderId parameter (the card's Id).
    /// </summary>
    public partial class WarrantyCard : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.SqlDataSource sqlDataSourceComponents;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.TextBox textBoxModel;
        private Telerik.Reporting.TextBox textBoxBuyer;
        private Telerik.Reporting.TextBox textBoxPeriod;
        private Telerik.Reporting.Table table1;

        public WarrantyCard()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column of the serials table.
            var columns = new[]
            {
                new { Header = "سریال", Value = "= Fields.Serial", Width = 4D },
                new { Header = "قطعه", Value = "= Fields.type", Width = 3D },
                new { Header = "توضیحات", Value = "= Fields.Explain", Width = 5D },
            };
            TableGroup detailTableGroup = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxTitle = new TextBox();
            this.textBoxModel = new TextBox();
            this.textBoxBuyer = new TextBox();
            this.textBoxPeriod = new TextBox();
            this.table1 = new Table();
            this.sqlDataSource1 = new SqlDataSource();
            this.sqlDataSourceComponents = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(5.2D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxTitle,
            this.textBoxModel,
            this.textBoxBuyer,
            this.textBoxPeriod,
            this.table1});
            this.detail.Name = "detail";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new SizeU(Unit.Cm(12D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            this.textBoxTitle.Value = "= \"کارت گارانتی شماره \" + Fields.Id";
            // 
            // textBoxModel
            // 
            this.textBoxModel.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.9D));
            this.textBoxModel.Name = "textBoxModel";
            this.textBoxModel.Size = new SizeU(Unit.Cm(12D), Unit.Cm(0.7D));
            this.textBoxModel.StyleName = "Text";
            this.textBoxModel.Value = "= \"مدل: \" + Fields.Model + \" - \" + Fields.Category";
            // 
            // textBoxBuyer
            // 
            this.textBoxBuyer.Location = new PointU(Unit.Cm(0D), Unit.Cm(1.7D));
            this.textBoxBuyer.Name = "textBoxBuyer";
            this.textBoxBuyer.Size = new SizeU(Unit.Cm(12D), Unit.Cm(0.7D));
            this.textBoxBuyer.StyleName = "Text";
            this.textBoxBuyer.Value = "= \"خریدار: \" + Fields.CampanyName";
            this.textBoxBuyer.Bindings.Add(new Binding("Visible", "= Fields.showBuyerInReport"));
            // 
            // textBoxPeriod
            // 
            this.textBoxPeriod.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.5D));
            this.textBoxPeriod.Name = "textBoxPeriod";
            this.textBoxPeriod.Size = new SizeU(Unit.Cm(12D), Unit.Cm(0.7D));
            this.textBoxPeriod.StyleName = "Text";
            this.textBoxPeriod.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBoxPeriod.Value = "= \"گارانتی از \" + Format(\"{0:yyyy/MM/dd}\", Fields.WarrantyStart) + \" تا \" + Format(\"{0:yyyy/MM/dd}\", Fields.WarrantyEnd)";
            // 
            // table1
            // 
            this.table1.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            for (int i = 0; i < columns.Length; i++)
            {
                var header = new TextBox
                {
                    Name = "textBoxHeader" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(0.7D)),
                    StyleName = "TableHeader",
                    Value = columns[i].Header
                };
                var cell = new TextBox
                {
                    Name = "textBoxValue" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(0.6D)),
                    StyleName = "TableText",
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
            this.table1.DataSource = this.sqlDataSourceComponents;
            this.table1.Location = new PointU(Unit.Cm(0D), Unit.Cm(3.4D));
            this.table1.Name = "table1";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@HeaderId", System.Data.DbType.Int32, "= Parameters.HeaderId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT Id, Model, Category, CampanyName, showBuyerInReport, WarrantyStart, WarrantyEnd\r\n  FROM [dbo].[vWarrantyCards]\r\nWHERE  Id = @HeaderId";
            // 
            // sqlDataSourceComponents
            // 
            this.sqlDataSourceComponents.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSourceComponents.Name = "sqlDataSourceComponents";
            this.sqlDataSourceComponents.Parameters.Add(new SqlDataSourceParameter("@HeaderId", System.Data.DbType.Int32, "= Parameters.HeaderId.Value"));
            this.sqlDataSourceComponents.SelectCommand = "SELECT c.Serial, ty.[type], wc.Explain\r\n  FROM [dbo].[WarrantyCardsComponents] wc\r\n  INNER JOIN [dbo].[Component] c ON c.ID = wc.fkComponentId\r\n  LEFT JOIN [dbo].[type] ty ON ty.ID = c.[Type]\r\nWHERE  wc.fkWarrantyCardId = @HeaderId\r\nORDER BY wc.Id";
            // 
            // WarrantyCard
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "WarrantyCard";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D));
            reportParameter1.Name = "HeaderId";
            reportParameter1.Type = ReportParameterType.Integer;
            this.ReportParameters.Add(reportParameter1);
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            StyleRule styleRule3 = new StyleRule();
            StyleRule styleRule4 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(11D);
            styleRule1.Style.TextAlign = HorizontalAlign.Right;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule2.Style.Font.Name = "IRANSansX";
            styleRule2.Style.Font.Size = Unit.Point(9D);
            styleRule2.Style.TextAlign = HorizontalAlign.Right;
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new ISelector[] {
            new StyleSelector("TableHeader")});
            styleRule3.Style.BorderStyle.Default = BorderType.Solid;
            styleRule3.Style.Font.Bold = true;
            styleRule3.Style.Font.Name = "IRANSansX";
            styleRule3.Style.Font.Size = Unit.Point(9D);
            styleRule3.Style.TextAlign = HorizontalAlign.Center;
            styleRule3.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule4.Selectors.AddRange(new ISelector[] {
            new StyleSelector("TableText")});
            styleRule4.Style.BorderStyle.Default = BorderType.Solid;
            styleRule4.Style.Font.Name = "IRANSansX";
            styleRule4.Style.Font.Size = Unit.Point(8D);
            styleRule4.Style.TextAlign = HorizontalAlign.Center;
            styleRule4.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4});
            this.Width = Unit.Cm(12D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
