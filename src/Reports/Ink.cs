namespace Salary.Reports
{
    using System.Collections.Generic;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The list of ink uses and sales (dbo.InkUseAndSell) given by their ids: customer, date, ink,
    /// purpose, invoice number and cost. The ids go to the query as one comma-separated parameter.
    /// </summary>
    public partial class Ink : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.Table table1;

        public Ink(List<int> ids)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            this.ReportParameters["Ids"].Value = string.Join(",", ids);
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the list is read.
            var columns = new[]
            {
                new { Header = "مشتری", Value = "= Fields.CustomerNo + \" - \" + Fields.CampanyName", Format = (string)null, Width = 5D },
                new { Header = "تاریخ", Value = "= Fields.UseDate", Format = "{0:yyyy/MM/dd}", Width = 2.2D },
                new { Header = "جوهر", Value = "= Fields.InkName", Format = (string)null, Width = 3.5D },
                new { Header = "نوع", Value = "= Fields.Purpose", Format = (string)null, Width = 2.3D },
                new { Header = "شماره فاکتور", Value = "= Fields.factorNo", Format = (string)null, Width = 2.2D },
                new { Header = "مبلغ", Value = "= Fields.Cost", Format = "{0:N0}", Width = 2.8D },
            };
            TableGroup detailTableGroup = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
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
            this.textBoxTitle.Size = new SizeU(Unit.Cm(18D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            this.textBoxTitle.Value = "جوهر";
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
                    Culture = new System.Globalization.CultureInfo("fa-IR"),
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
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Ids", System.Data.DbType.String, "= Parameters.Ids.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT i.UseDate, i.factorNo, i.Cost, k.Name AS InkName, t.Name AS Purpose, c.CustomerNo, c.CampanyName\r\n  FROM [dbo].[InkUseAndSell] i\r\n  JOIN [dbo].[customers] c ON c.customerID = i.fkCustomerId\r\n  LEFT JOIN [dbo].[InkSellCategory] k ON k.ID = i.fkInkID\r\n  LEFT JOIN [dbo].[InkUseType] t ON t.ID = i.fkPurposeID\r\nWHERE  ',' + @Ids + ',' LIKE '%,' + CAST(i.ID AS nvarchar(12)) + ',%'\r\nORDER BY i.UseDate, i.ID";
            // 
            // Ink
            // 
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "Ink";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "Ids";
            this.ReportParameters.Add(reportParameter1);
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
            this.Width = Unit.Cm(18D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
