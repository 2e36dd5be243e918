namespace Salary.Reports.DatabaseReports
{
    using System.Collections.ObjectModel;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The ink bottle label: the ink's name, one label for each item of the list, so an ink listed
    /// three times prints three labels.
    /// </summary>
    public partial class InkLabelbottle : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox textBoxName;

        public InkLabelbottle(ObservableCollection<InkSellCategory> inks)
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
            this.detail.Height = Unit.Cm(2D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxName});
            this.detail.Name = "detail";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new SizeU(Unit.Cm(10.8D), Unit.Cm(2D));
            this.textBoxName.StyleName = "Text";
            this.textBoxName.Value = "= Fields.Name";
            // 
            // InkLabelbottle
            // 
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "InkLabelbottle";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(0D), Unit.Mm(0D), Unit.Mm(0D), Unit.Mm(0D));
            StyleRule styleRule1 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(12D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1});
            this.Width = Unit.Cm(10.8D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
