namespace Salary.Reports.DatabaseReports
{
    using System.Collections.ObjectModel;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The small ink cartridge label: the ink's name, one label for each item of the list, so an ink listed
    /// three times prints three labels.
    /// </summary>
    public partial class InkLabelCatridge : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox textBoxName;

        public InkLabelCatridge(ObservableCollection<InkSellCategory> inks)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            this.DataSource = inks;
        }

        private void InitializeComponent()
        {
            this.detail = new DetailSection();
            this.textBoxName = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(1D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxName});
            this.detail.Name = "detail";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new SizeU(Unit.Cm(9.5D), Unit.Cm(1D));
            this.textBoxName.StyleName = "Text";
            this.textBoxName.Value = "= Fields.Name";
            // 
            // InkLabelCatridge
            // 
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "InkLabelCatridge";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(0D), Unit.Mm(0D), Unit.Mm(0D), Unit.Mm(0D));
            StyleRule styleRule1 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(8D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1});
            this.Width = Unit.Cm(9.5D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
