/*
 * Prints a letter's envelope from one row of Letters_View, read through the Letters connection and
 * chosen by the LetterId report parameter.
 */
namespace Salary.Reports.LetterReports
{
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The envelope (cover) of a letter: its receiver, the receiver's group and the letter number,
    /// from dbo.Letters_View for the LetterId parameter.
    /// </summary>
    public partial class LetterCover : Telerik.Reporting.Report
    {
        public LetterCover()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DataSource = L.Sql("sqlDataSource1", "Letters", "SELECT LetterNo, RecepiantTitle, GroupTitle\r\n  FROM [dbo].[Letters_View]\r\nWHERE  LetterId = @LetterId", "LetterId");
            L.Page(this, "LetterCover", L.Detail(3.6D,
                L.Text("textBoxRecepiant", "Header", 0.2D, 10D, 1D, "= \"گیرنده: \" + Fields.RecepiantTitle"),
                L.Text("textBoxGroup", "Text", 1.3D, 10D, 1D, "= Fields.GroupTitle"),
                L.Text("textBoxLetterNo", "Text", 2.4D, 10D, 1D, "= \"شماره نامه: \" + Fields.LetterNo")), 10D, 5D);
            this.ReportParameters.Add(L.Parameter("LetterId"));
            this.StyleSheet.Add(L.Style("Header", 11D, HorizontalAlign.Right, bold: true));
            this.StyleSheet.Add(L.Style("Text", 10D, HorizontalAlign.Right));
        }
    }
}
