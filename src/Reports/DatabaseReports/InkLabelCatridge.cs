namespace Salary.Reports.DatabaseReports
{
    using System.Collections.ObjectModel;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The small ink cartridge label: the ink's name, one label for each item of the list, so an ink listed
    /// three times prints three labels.
    /// </summary>
    public partial class InkLabelCatridge : Telerik.Reporting.Report
    {
        public InkLabelCatridge(ObservableCollection<InkSellCategory> inks)
        {
            InitializeComponent();
            this.DataSource = inks;
        }

        private void InitializeComponent()
        {
            L.Page(this, "InkLabelCatridge", L.Detail(1D, L.Text("textBoxName", "Text", 0D, 9.5D, 1D, "= Fields.Name")), 9.5D, 0D);
            this.StyleSheet.Add(L.Style("Text", 8D, HorizontalAlign.Center, bold: true));
        }
    }
}
