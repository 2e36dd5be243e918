namespace Salary.Reports.DatabaseReports
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The value list (لیست ارزش) of the chosen shipments: one row per transfer of dbo.Transfers
    /// with its date, receiver, number of packages and declared value. Each id is sent as a SQL
    /// parameter of its own.
    /// </summary>
    public partial class TransfersValues : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.Table table1;

        public TransfersValues(List<int> ids)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            for (int i = 0; i < ids.Count; i++)
            {
                this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Id" + i, System.Data.DbType.Int32, ids[i]));
            }
            // No ids gives IN (NULL), which matches no row.
            this.sqlDataSource1.SelectCommand += "(" + (ids.Count == 0 ? "NULL" : string.Join(", ", ids.Select((x, i) => "@Id" + i))) + ")\r\nORDER BY t.Id";
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the list is read.
            var columns = new[]
            {
                new { Header = "شماره", Value = "= Fields.Id", Format = (string)null, Width = 1.6D },
                new { Header = "تاریخ", Value = "= Fields.TrasnferDate", Format = "{0:yyyy/MM/dd}", Width = 2.2D },
                new { Header = "گیرنده", Value = "= Fields.Receiver", Format = (string)null, Width = 7.4D },
                new { Header = "تعداد بسته", Value = "= Fields.NoPackages", Format = "{0:N0}", Width = 1.8D },
                new { Header = "ارزش (ریال)", Value = "= Fields.Value", Format = "{0:N0}", Width = 3D },
            };
            TableGroup detailTableGroup = new TableGroup();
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
            this.textBoxTitle.Size = new SizeU(Unit.Cm(16D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            this.textBoxTitle.Value = "لیست ارزش مرسولات";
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
            // The id list is appended by the constructor.
            this.sqlDataSource1.SelectCommand = "SELECT t.Id, t.TrasnferDate, ISNULL(NULLIF(t.CompanyNameReplacement, N''), c.CampanyName) AS Receiver, t.NoPackages, t.Value\r\n  FROM [dbo].[Transfers] t\r\n  INNER JOIN [dbo].[customers] c ON c.customerID = t.fkCustomerID\r\nWHERE  t.Id IN ";
            // 
            // TransfersValues
            // 
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "TransfersValues";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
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
            this.Width = Unit.Cm(16D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
