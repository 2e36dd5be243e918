namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// A head label: one label for each serial of the text given to CSVDataSource.Source, a serial
    /// alone (A1) or quoted serials joined by commas ('A1','B2').
    /// </summary>
    public partial class HeadLabel : Telerik.Reporting.Report
    {
        public Telerik.Reporting.CsvDataSource CSVDataSource;

        public HeadLabel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Each comma ends a record, so every serial is a row of its own; its quotes are taken off.
            this.CSVDataSource = new CsvDataSource
            {
                EscapeFormat = CsvEscapeFormat.Quotes,
                FieldSeparators = new char[] { '\t' },
                Name = "CSVDataSource",
                QuoteChar = '\'',
                RecordSeparators = new char[] { ',' },
            };
            this.DataSource = this.CSVDataSource;
            L.Page(this, "HeadLabel", L.Detail(1.5D, L.Text("textBoxSerial", "Header", 0.2D, 7.5D, 1.1D, "= Fields.Column1")), 7.5D, 2D);
            this.StyleSheet.Add(L.Style("Header", 14D, HorizontalAlign.Center, bold: true));
        }
    }
}
