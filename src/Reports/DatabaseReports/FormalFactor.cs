/*
 * Defines the invoice report in code. One query reads the header, the seller, the buyer and the
 * summed totals for @HeaderId, and a second query feeds the goods table in row Id order.
 */
namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// A formal sales (or return-on-sale) invoice: seller and buyer (dbo.FormalFactorHeaders with
    /// the customer and the customer's company), one row per good (dbo.FormalFactorsReport) and the
    /// invoice's totals, for the HeaderId parameter. The company's stamp is shown only when the
    /// ShowStamp parameter is true.
    /// </summary>
    public partial class FormalFactor : Telerik.Reporting.Report
    {
        public FormalFactor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OUTER APPLY over an aggregate with no GROUP BY yields one row even for a header with no
        /// goods, whose totals then come out null. The LEFT JOIN likewise leaves the seller fields
        /// null when no company matches.
        /// </summary>
        private void InitializeComponent()
        {
            // Header text and data field of each column of the goods table.
            var columns = new (string Header, string Value, double Width, string Format)[]
            {
                ("شرح کالا", "= Fields.FormalName", 4.5D, null),
                ("تعداد", "= Fields.Count", 1.2D, "{0:N0}"),
                ("فی", "= Fields.Phi", 2D, "{0:N0}"),
                ("مبلغ", "= Fields.Total", 2D, "{0:N0}"),
                ("تخفیف", "= Fields.Discount", 1.5D, "{0:N0}"),
                ("مبلغ پس از تخفیف", "= Fields.TotalBeforeTax", 2D, "{0:N0}"),
                ("مالیات", "= Fields.VAT_Tax", 1.8D, "{0:N0}"),
                ("عوارض", "= Fields.VAT_Toll", 1.8D, "{0:N0}"),
                ("جمع", "= Fields.TotalAfterTax", 2.2D, "{0:N0}"),
            };
            var rows = L.Sql("sqlDataSourceRows", "Main", "SELECT FormalName, [Count], Phi, Discount, Total, TotalBeforeTax, VAT_Tax, VAT_Toll, TotalAfterTax\r\n  FROM [dbo].[FormalFactorsReport]\r\nWHERE  fkHeaderID = @HeaderId\r\nORDER BY Id", "HeaderId");
            var pictureBoxStamp = new PictureBox
            {
                Location = new PointU(Unit.Cm(0D), Unit.Cm(8.3D)),
                Name = "pictureBoxStamp",
                Size = new SizeU(Unit.Cm(4D), Unit.Cm(3.5D)),
                MimeType = "image/svg+xml",
                Sizing = ImageSizeMode.ScaleProportional,
                Value = "= Fields.StampSVG",
            };
            pictureBoxStamp.Bindings.Add(new Binding("Visible", "= Parameters.ShowStamp.Value"));
            this.DataSource = L.Sql("sqlDataSource1", "Main", "SELECT h.ShownId, h.[Date], h.IsReturnInvoice, h.Explain,\r\n       co.FormalName AS SellerName, co.EconomicalNo AS SellerEconomicalNo, co.NationalNo AS SellerNationalNo,\r\n       co.Address AS SellerAddress, co.PostalCode AS SellerPostalCode, co.Phone AS SellerPhone, co.StampSVG,\r\n       c.formal_Name, c.formal_EconomicalCode, c.formal_NationalCode, c.formal_Address, c.formal_PostCode, c.formal_Phone,\r\n       t.Total, t.TotalBeforeTax, t.VAT_Tax, t.VAT_Toll, t.TotalAfterTax\r\n  FROM [dbo].[FormalFactorHeaders] h\r\n  INNER JOIN [dbo].[customers] c ON c.customerID = h.fkCustomerId\r\n  LEFT JOIN [dbo].[tCompany] co ON co.Id = c.MasterComanyId\r\n  OUTER APPLY (SELECT SUM(r.Total) AS Total, SUM(r.TotalBeforeTax) AS TotalBeforeTax, SUM(r.VAT_Tax) AS VAT_Tax,\r\n                      SUM(r.VAT_Toll) AS VAT_Toll, SUM(r.TotalAfterTax) AS TotalAfterTax\r\n                 FROM [dbo].[FormalFactorsReport] r\r\n                WHERE r.fkHeaderID = h.Id) t\r\nWHERE  h.Id = @HeaderId", "HeaderId");
            L.Page(this, "FormalFactor", L.Detail(12D,
                L.Text("textBoxTitle", "Header", 0D, 19D, 0.8D, "= IIf(Fields.IsReturnInvoice, \"صورت‌حساب برگشت از فروش\", \"صورت‌حساب فروش\") + \" شماره \" + Fields.ShownId + \"   تاریخ \" + Format(\"{0:yyyy/MM/dd}\", Fields.Date)", persian: true),
                L.Text("textBoxSeller", "Text", 0.9D, 19D, 1.4D, "= \"فروشنده: \" + Fields.SellerName + \"   شماره اقتصادی: \" + Fields.SellerEconomicalNo + \"   شناسه ملی: \" + Fields.SellerNationalNo + \"\\n\" + \"نشانی: \" + Fields.SellerAddress + \"   کد پستی: \" + Fields.SellerPostalCode + \"   تلفن: \" + Fields.SellerPhone"),
                L.Text("textBoxBuyer", "Text", 2.4D, 19D, 1.4D, "= \"خریدار: \" + Fields.formal_Name + \"   شماره اقتصادی: \" + Fields.formal_EconomicalCode + \"   شناسه ملی: \" + Fields.formal_NationalCode + \"\\n\" + \"نشانی: \" + Fields.formal_Address + \"   کد پستی: \" + Fields.formal_PostCode + \"   تلفن: \" + Fields.formal_Phone"),
                L.Table(rows, 4D, columns, "TableHeader", "TableText"),
                L.Text("textBoxTotals", "Text", 6D, 19D, 1.4D, "= \"جمع مبلغ: \" + Format(\"{0:N0}\", Fields.Total) + \"   جمع پس از تخفیف: \" + Format(\"{0:N0}\", Fields.TotalBeforeTax) + \"   مالیات: \" + Format(\"{0:N0}\", Fields.VAT_Tax) + \"   عوارض: \" + Format(\"{0:N0}\", Fields.VAT_Toll) + \"\\n\" + \"مبلغ قابل پرداخت: \" + Format(\"{0:N0}\", Fields.TotalAfterTax) + \" ریال\""),
                L.Text("textBoxExplain", "Text", 7.5D, 19D, 0.7D, "= Fields.Explain"),
                pictureBoxStamp), 19D, 10D, System.Drawing.Printing.PaperKind.A4);
            this.ReportParameters.Add(L.Parameter("HeaderId"));
            this.ReportParameters.Add(L.Parameter("ShowStamp", ReportParameterType.Boolean, false));
            this.StyleSheet.Add(L.Style("Header", 11D, HorizontalAlign.Center, bold: true));
            this.StyleSheet.Add(L.Style("Text", 9D, HorizontalAlign.Right));
            this.StyleSheet.Add(L.Style("TableHeader", 8D, HorizontalAlign.Center, bold: true, border: true));
            this.StyleSheet.Add(L.Style("TableText", 8D, HorizontalAlign.Center, border: true));
        }
    }
}
