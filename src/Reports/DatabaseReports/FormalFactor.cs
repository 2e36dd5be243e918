namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// A formal sales (or return-on-sale) invoice: seller and buyer (dbo.FormalFactorHeaders with
    /// the customer and the customer's company), one row per good (dbo.FormalFactorsReport) and the
    /// invoice's totals, for the HeaderId parameter. The company's stamp is shown only when the
    /// ShowStamp parameter is true.
    /// </summary>
    public partial class FormalFactor : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.SqlDataSource sqlDataSourceRows;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.TextBox textBoxSeller;
        private Telerik.Reporting.TextBox textBoxBuyer;
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox textBoxTotals;
        private Telerik.Reporting.TextBox textBoxExplain;
        private Telerik.Reporting.PictureBox pictureBoxStamp;

        public FormalFactor()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column of the goods table.
            var columns = new[]
            {
                new { Header = "شرح کالا", Value = "= Fields.FormalName", Format = (string)null, Width = 4.5D },
                new { Header = "تعداد", Value = "= Fields.Count", Format = "{0:N0}", Width = 1.2D },
                new { Header = "فی", Value = "= Fields.Phi", Format = "{0:N0}", Width = 2D },
                new { Header = "مبلغ", Value = "= Fields.Total", Format = "{0:N0}", Width = 2D },
                new { Header = "تخفیف", Value = "= Fields.Discount", Format = "{0:N0}", Width = 1.5D },
                new { Header = "مبلغ پس از تخفیف", Value = "= Fields.TotalBeforeTax", Format = "{0:N0}", Width = 2D },
                new { Header = "مالیات", Value = "= Fields.VAT_Tax", Format = "{0:N0}", Width = 1.8D },
                new { Header = "عوارض", Value = "= Fields.VAT_Toll", Format = "{0:N0}", Width = 1.8D },
                new { Header = "جمع", Value = "= Fields.TotalAfterTax", Format = "{0:N0}", Width = 2.2D },
            };
            TableGroup detailTableGroup = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
            ReportParameter reportParameter2 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxTitle = new TextBox();
            this.textBoxSeller = new TextBox();
            this.textBoxBuyer = new TextBox();
            this.table1 = new Table();
            this.textBoxTotals = new TextBox();
            this.textBoxExplain = new TextBox();
            this.pictureBoxStamp = new PictureBox();
            this.sqlDataSource1 = new SqlDataSource();
            this.sqlDataSourceRows = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(12D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxTitle,
            this.textBoxSeller,
            this.textBoxBuyer,
            this.table1,
            this.textBoxTotals,
            this.textBoxExplain,
            this.pictureBoxStamp});
            this.detail.Name = "detail";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            this.textBoxTitle.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBoxTitle.Value = "= IIf(Fields.IsReturnInvoice, \"صورت‌حساب برگشت از فروش\", \"صورت‌حساب فروش\") + \" شماره \" + Fields.ShownId + \"   تاریخ \" + Format(\"{0:yyyy/MM/dd}\", Fields.Date)";
            // 
            // textBoxSeller
            // 
            this.textBoxSeller.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.9D));
            this.textBoxSeller.Name = "textBoxSeller";
            this.textBoxSeller.Size = new SizeU(Unit.Cm(19D), Unit.Cm(1.4D));
            this.textBoxSeller.StyleName = "Text";
            this.textBoxSeller.Value = "= \"فروشنده: \" + Fields.SellerName + \"   شماره اقتصادی: \" + Fields.SellerEconomicalNo + \"   شناسه ملی: \" + Fields.SellerNationalNo + \"\\n\" + \"نشانی: \" + Fields.SellerAddress + \"   کد پستی: \" + Fields.SellerPostalCode + \"   تلفن: \" + Fields.SellerPhone";
            // 
            // textBoxBuyer
            // 
            this.textBoxBuyer.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.4D));
            this.textBoxBuyer.Name = "textBoxBuyer";
            this.textBoxBuyer.Size = new SizeU(Unit.Cm(19D), Unit.Cm(1.4D));
            this.textBoxBuyer.StyleName = "Text";
            this.textBoxBuyer.Value = "= \"خریدار: \" + Fields.formal_Name + \"   شماره اقتصادی: \" + Fields.formal_EconomicalCode + \"   شناسه ملی: \" + Fields.formal_NationalCode + \"\\n\" + \"نشانی: \" + Fields.formal_Address + \"   کد پستی: \" + Fields.formal_PostCode + \"   تلفن: \" + Fields.formal_Phone";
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
                    StyleName = "TableHeader",
                    Value = columns[i].Header
                };
                var cell = new TextBox
                {
                    Name = "textBoxValue" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(0.6D)),
                    StyleName = "TableText",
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
            this.table1.DataSource = this.sqlDataSourceRows;
            this.table1.Location = new PointU(Unit.Cm(0D), Unit.Cm(4D));
            this.table1.Name = "table1";
            // 
            // textBoxTotals
            // 
            this.textBoxTotals.Location = new PointU(Unit.Cm(0D), Unit.Cm(6D));
            this.textBoxTotals.Name = "textBoxTotals";
            this.textBoxTotals.Size = new SizeU(Unit.Cm(19D), Unit.Cm(1.4D));
            this.textBoxTotals.StyleName = "Text";
            this.textBoxTotals.Value = "= \"جمع مبلغ: \" + Format(\"{0:N0}\", Fields.Total) + \"   جمع پس از تخفیف: \" + Format(\"{0:N0}\", Fields.TotalBeforeTax) + \"   مالیات: \" + Format(\"{0:N0}\", Fields.VAT_Tax) + \"   عوارض: \" + Format(\"{0:N0}\", Fields.VAT_Toll) + \"\\n\" + \"مبلغ قابل پرداخت: \" + Format(\"{0:N0}\", Fields.TotalAfterTax) + \" ریال\"";
            // 
            // textBoxExplain
            // 
            this.textBoxExplain.Location = new PointU(Unit.Cm(0D), Unit.Cm(7.5D));
            this.textBoxExplain.Name = "textBoxExplain";
            this.textBoxExplain.Size = new SizeU(Unit.Cm(19D), Unit.Cm(0.7D));
            this.textBoxExplain.StyleName = "Text";
            this.textBoxExplain.Value = "= Fields.Explain";
            // 
            // pictureBoxStamp
            // 
            this.pictureBoxStamp.Location = new PointU(Unit.Cm(0D), Unit.Cm(8.3D));
            this.pictureBoxStamp.Name = "pictureBoxStamp";
            this.pictureBoxStamp.Size = new SizeU(Unit.Cm(4D), Unit.Cm(3.5D));
            this.pictureBoxStamp.MimeType = "image/svg+xml";
            this.pictureBoxStamp.Sizing = ImageSizeMode.ScaleProportional;
            this.pictureBoxStamp.Value = "= Fields.StampSVG";
            this.pictureBoxStamp.Bindings.Add(new Binding("Visible", "= Parameters.ShowStamp.Value"));
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@HeaderId", System.Data.DbType.Int32, "= Parameters.HeaderId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT h.ShownId, h.[Date], h.IsReturnInvoice, h.Explain,\r\n       co.FormalName AS SellerName, co.EconomicalNo AS SellerEconomicalNo, co.NationalNo AS SellerNationalNo,\r\n       co.Address AS SellerAddress, co.PostalCode AS SellerPostalCode, co.Phone AS SellerPhone, co.StampSVG,\r\n       c.formal_Name, c.formal_EconomicalCode, c.formal_NationalCode, c.formal_Address, c.formal_PostCode, c.formal_Phone,\r\n       t.Total, t.TotalBeforeTax, t.VAT_Tax, t.VAT_Toll, t.TotalAfterTax\r\n  FROM [dbo].[FormalFactorHeaders] h\r\n  INNER JOIN [dbo].[customers] c ON c.customerID = h.fkCustomerId\r\n  LEFT JOIN [dbo].[tCompany] co ON co.Id = c.MasterComanyId\r\n  OUTER APPLY (SELECT SUM(r.Total) AS Total, SUM(r.TotalBeforeTax) AS TotalBeforeTax, SUM(r.VAT_Tax) AS VAT_Tax,\r\n                      SUM(r.VAT_Toll) AS VAT_Toll, SUM(r.TotalAfterTax) AS TotalAfterTax\r\n                 FROM [dbo].[FormalFactorsReport] r\r\n                WHERE r.fkHeaderID = h.Id) t\r\nWHERE  h.Id = @HeaderId";
            // 
            // sqlDataSourceRows
            // 
            this.sqlDataSourceRows.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSourceRows.Name = "sqlDataSourceRows";
            this.sqlDataSourceRows.Parameters.Add(new SqlDataSourceParameter("@HeaderId", System.Data.DbType.Int32, "= Parameters.HeaderId.Value"));
            this.sqlDataSourceRows.SelectCommand = "SELECT FormalName, [Count], Phi, Discount, Total, TotalBeforeTax, VAT_Tax, VAT_Toll, TotalAfterTax\r\n  FROM [dbo].[FormalFactorsReport]\r\nWHERE  fkHeaderID = @HeaderId\r\nORDER BY Id";
            // 
            // FormalFactor
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "FormalFactor";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "HeaderId";
            reportParameter1.Type = ReportParameterType.Integer;
            reportParameter2.Name = "ShowStamp";
            reportParameter2.Type = ReportParameterType.Boolean;
            reportParameter2.Value = false;
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            StyleRule styleRule3 = new StyleRule();
            StyleRule styleRule4 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(11D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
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
            styleRule3.Style.Font.Size = Unit.Point(8D);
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
            this.Width = Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
