namespace Salary.Reports.DatabaseReports
{
    using System.Collections.ObjectModel;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The ink bottle label: the ink's name, one label for each item of the list, so an ink listed
    /// three times prints three labels.
    /// </summary>
    public partial class InkLabelbottle : Telerik.Reporting.Report
    {
        public InkLabelbottle(ObservableCollection<InkSellCategory> inks)
        {
            InitializeComponent();
            this.DataSource = inks;
        }

        private void InitializeComponent()
        {
            L.Page(this, "InkLabelbottle", L.Detail(2D, L.Text("textBoxName", "Text", 0D, 10.8D, 2D, "= Fields.Name")), 10.8D, 0D);
            this.StyleSheet.Add(L.Style("Text", 12D, HorizontalAlign.Center, bold: true));
        }
    }
}
