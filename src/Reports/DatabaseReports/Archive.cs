/*
 * Builds the whole archive label in InitializeComponent, which the constructor calls. The query
 * joins each archive row to its customer and keeps only the row whose ID equals @Id.
 */
namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The label of an archive receipt: the customer, the receipt number and the entrance date,
    /// from dbo.tbl_Archieves for the Id parameter.
    /// </summary>
    public partial class Archive : Telerik.Reporting.Report
    {
        public Archive()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DataSource = L.Sql("sqlDataSource1", "Main", "SELECT a.ReceiptNo, a.EntranceDate, c.CustomerNo, c.CampanyName\r\n  FROM [dbo].[tbl_Archieves] a\r\n  JOIN [dbo].[customers] c ON c.customerID = a.fkCustomerID\r\nWHERE  a.ID = @Id", "Id");
            L.Page(this, "Archive", L.Detail(3.6D,
                L.Text("textBoxCustomer", "Header", 0.2D, 10D, 1D, "= Fields.CustomerNo + \" - \" + Fields.CampanyName"),
                L.Text("textBoxReceiptNo", "Text", 1.3D, 10D, 1D, "= \"شماره رسید بایگانی: \" + Fields.ReceiptNo"),
                L.Text("textBoxDate", "Text", 2.4D, 10D, 1D, "= Fields.EntranceDate", "{0:yyyy/MM/dd}", persian: true)), 10D, 5D);
            this.ReportParameters.Add(L.Parameter("Id"));
            this.StyleSheet.Add(L.Style("Header", 11D, HorizontalAlign.Right, bold: true));
            this.StyleSheet.Add(L.Style("Text", 10D, HorizontalAlign.Right));
        }
    }
}
