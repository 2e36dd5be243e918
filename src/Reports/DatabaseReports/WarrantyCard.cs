/*
 * Prints one warranty card: the report's own query fills the header fields, and a second query
 * over the same HeaderId fills the table of the card's component serials.
 */
namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// A warranty card: its number, model, category and warranty period from dbo.vWarrantyCards,
    /// the buyer only when the card's showBuyerInReport is set, and one row per serial of the
    /// card's components, for the HeaderId parameter (the card's Id).
    /// </summary>
    public partial class WarrantyCard : Telerik.Reporting.Report
    {
        public WarrantyCard()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column of the serials table.
            var columns = new (string Header, string Value, double Width, string Format)[]
            {
                ("سریال", "= Fields.Serial", 4D, null),
                ("قطعه", "= Fields.type", 3D, null),
                ("توضیحات", "= Fields.Explain", 5D, null),
            };
            var components = L.Sql("sqlDataSourceComponents", "Main", "SELECT c.Serial, ty.[type], wc.Explain\r\n  FROM [dbo].[WarrantyCardsComponents] wc\r\n  INNER JOIN [dbo].[Component] c ON c.ID = wc.fkComponentId\r\n  LEFT JOIN [dbo].[type] ty ON ty.ID = c.[Type]\r\nWHERE  wc.fkWarrantyCardId = @HeaderId\r\nORDER BY wc.Id", "HeaderId");
            var textBoxBuyer = L.Text("textBoxBuyer", "Text", 1.7D, 12D, 0.7D, "= \"خریدار: \" + Fields.CampanyName");
            textBoxBuyer.Bindings.Add(new Binding("Visible", "= Fields.showBuyerInReport"));
            this.DataSource = L.Sql("sqlDataSource1", "Main", "SELECT Id, Model, Category, CampanyName, showBuyerInReport, WarrantyStart, WarrantyEnd\r\n  FROM [dbo].[vWarrantyCards]\r\nWHERE  Id = @HeaderId", "HeaderId");
            L.Page(this, "WarrantyCard", L.Detail(5.2D,
                L.Text("textBoxTitle", "Header", 0D, 12D, 0.8D, "= \"کارت گارانتی شماره \" + Fields.Id"),
                L.Text("textBoxModel", "Text", 0.9D, 12D, 0.7D, "= \"مدل: \" + Fields.Model + \" - \" + Fields.Category"),
                textBoxBuyer,
                L.Text("textBoxPeriod", "Text", 2.5D, 12D, 0.7D, "= \"گارانتی از \" + Format(\"{0:yyyy/MM/dd}\", Fields.WarrantyStart) + \" تا \" + Format(\"{0:yyyy/MM/dd}\", Fields.WarrantyEnd)", persian: true),
                L.Table(components, 3.4D, columns, "TableHeader", "TableText", 0.7D)), 12D, 5D);
            this.ReportParameters.Add(L.Parameter("HeaderId"));
            this.StyleSheet.Add(L.Style("Header", 11D, HorizontalAlign.Right, bold: true));
            this.StyleSheet.Add(L.Style("Text", 9D, HorizontalAlign.Right));
            this.StyleSheet.Add(L.Style("TableHeader", 9D, HorizontalAlign.Center, bold: true, border: true));
            this.StyleSheet.Add(L.Style("TableText", 8D, HorizontalAlign.Center, border: true));
        }
    }
}
