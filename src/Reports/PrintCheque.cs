namespace Salary.Reports
{
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The text printed on a cheque leaf: its date, the amount in digits and in words, and the
    /// payee with the national number, from dbo.Cheques for the ChequeId parameter.
    /// </summary>
    public partial class PrintCheque : Telerik.Reporting.Report
    {
        public PrintCheque()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DataSource = L.Sql("sqlDataSource1", "Main", "SELECT Name, NationalNo, Amount, Date\r\n  FROM [dbo].[Cheques]\r\nWHERE  pkId = @ChequeId", "ChequeId");
            L.Page(this, "PrintCheque", L.Detail(7D,
                L.Text("textBoxDate", "Text", 0.5D, 4D, 0.8D, "= Fields.Date", "{0:yyyy/MM/dd}", persian: true),
                L.Text("textBoxAmountWords", "Text", 2D, 16D, 0.8D, "= Salary.Classes.PNumberTString.num2str(Fields.Amount) + \" ریال\""),
                L.Text("textBoxPayee", "Text", 3.2D, 16D, 0.8D, "= Fields.Name + IIf(IsNull(Fields.NationalNo, \"\") = \"\", \"\", \" - کد ملی \" + Fields.NationalNo)"),
                L.Text("textBoxAmount", "Text", 4.4D, 5D, 0.8D, "= Fields.Amount", "{0:N0}")), 16D, 5D);
            this.ReportParameters.Add(L.Parameter("ChequeId"));
            this.StyleSheet.Add(L.Style("Text", 10D, HorizontalAlign.Right));
        }
    }
}
