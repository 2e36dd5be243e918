namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The after-sales service receipt: the customer, the receipt's shown number, its entrance and
    /// exit dates and explanation (dbo.tbl_ServiceHeader), then one row per serviced component
    /// (dbo.tbl_Services with the component's serial), for the HeaderId parameter.
    /// </summary>
    public partial class Service : Telerik.Reporting.Report
    {
        public Service()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the receipt is read.
            var columns = new (string Header, string Value, double Width, string Format)[]
            {
                ("سریال", "= Fields.Serial", 4D, null),
                ("شرح", "= Fields.Explain", 12D, null),
                ("گارانتی", "= IIf(Fields.IsWarranty, \"دارد\", \"ندارد\")", 3D, null),
            };
            var services = L.Sql("sqlDataSource2", "Main", "SELECT s.Explain, ISNULL(s.IsWarranty, 0) AS IsWarranty, m.Serial\r\n  FROM [dbo].[tbl_Services] s\r\n  LEFT JOIN [dbo].[Component] m ON m.ID = s.fkComponentID\r\nWHERE  s.fkHeaderID = @HeaderId\r\nORDER BY s.ID", "HeaderId");
            this.DataSource = L.Sql("sqlDataSource1", "Main", "SELECT h.ShownId, h.EnterDate, h.ExitDate, h.Explain, c.CustomerNo, c.CampanyName\r\n  FROM [dbo].[tbl_ServiceHeader] h\r\n  LEFT JOIN [dbo].[customers] c ON c.customerID = h.fkCustomerId\r\nWHERE  h.pkServiceHeadId = @HeaderId", "HeaderId");
            L.Page(this, "Service", L.Detail(5D,
                L.Text("textBoxTitle", "Header", 0D, 19D, 0.8D, "= \"رسید خدمات پس از فروش شماره \" + Fields.ShownId"),
                L.Text("textBoxCustomer", "Text", 0.9D, 19D, 0.7D, "= \"مشتری: \" + Fields.CustomerNo + \" - \" + Fields.CampanyName"),
                L.Text("textBoxDates", "Text", 1.7D, 19D, 0.7D, "= \"تاریخ ورود: \" + Format(\"{0:yyyy/MM/dd}\", Fields.EnterDate) + \"   تاریخ خروج: \" + Format(\"{0:yyyy/MM/dd}\", Fields.ExitDate)", persian: true),
                L.Text("textBoxExplain", "Text", 2.5D, 19D, 0.7D, "= Fields.Explain"),
                L.Table(services, 3.5D, columns, cellStyle: "Cell")), 19D, 10D, System.Drawing.Printing.PaperKind.A5);
            this.ReportParameters.Add(L.Parameter("HeaderId"));
            this.StyleSheet.Add(L.Style("Header", 10D, HorizontalAlign.Center, bold: true));
            this.StyleSheet.Add(L.Style("Text", 9D, HorizontalAlign.Right));
            this.StyleSheet.Add(L.Style("Cell", 9D, HorizontalAlign.Center, border: true));
        }
    }
}
