namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// A head label: one label for each serial of the text given to CSVDataSource.Source, a serial
    /// alone (A1) or quoted serials joined by commas ('A1','B2').
    /// </summary>
    public partial class HeadLabel : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox textBoxSerial;
        public Telerik.Reporting.CsvDataSource CSVDataSource;

        public HeadLabel()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.detail = new DetailSection();
            this.textBoxSerial = new TextBox();
            this.CSVDataSource = new CsvDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(1.5D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxSerial});
            this.detail.Name = "detail";
            // 
            // textBoxSerial
            // 
            this.textBoxSerial.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.2D));
            this.textBoxSerial.Name = "textBoxSerial";
            this.textBoxSerial.Size = new SizeU(Unit.Cm(7.5D), Unit.Cm(1.1D));
            this.textBoxSerial.StyleName = "Header";
            this.textBoxSerial.Value = "= Fields.Column1";
            // 
            // CSVDataSource
            // 
            // Each comma ends a record, so every serial is a row of its own; its quotes are taken off.
            this.CSVDataSource.EscapeFormat = CsvEscapeFormat.Quotes;
            this.CSVDataSource.FieldSeparators = new char[] { '\t' };
            this.CSVDataSource.Name = "CSVDataSource";
            this.CSVDataSource.QuoteChar = '\'';
            this.CSVDataSource.RecordSeparators = new char[] { ',' };
            // 
            // HeadLabel
            // 
            this.DataSource = this.CSVDataSource;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "HeadLabel";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(2D), Unit.Mm(2D), Unit.Mm(2D), Unit.Mm(2D));
            StyleRule styleRule1 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(14D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1});
            this.Width = Unit.Cm(7.5D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
