namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The serial label of a component of the current company: its serial and its type, from
    /// dbo.Component for the Serial parameter. Made with a serial list, it prints one label for each
    /// listed serial instead.
    /// </summary>
    public partial class Components : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxSerial;
        private Telerik.Reporting.TextBox textBoxType;

        public Components()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// bySerialList true prints the serials of the list, quoted and joined as 'A1','B2'; the
        /// Serial parameter is then not read.
        /// </summary>
        public Components(bool bySerialList, string serials)
            : this()
        {
            if (bySerialList)
            {
                this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Serials", System.Data.DbType.String, serials));
                this.sqlDataSource1.SelectCommand = "SELECT c.Serial, t.[type] AS TypeName\r\n  FROM [dbo].[Component] c INNER JOIN [dbo].[type] t ON t.ID = c.[Type]\r\nWHERE  CHARINDEX(',''' + c.Serial + ''',', ',' + @Serials + ',') > 0 and c.CompanyId = @CompanyId\r\nORDER BY c.Serial";
            }
        }

        private void InitializeComponent()
        {
            ReportParameter reportParameter1 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxSerial = new TextBox();
            this.textBoxType = new TextBox();
            this.sqlDataSource1 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(4.5D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxSerial,
            this.textBoxType});
            this.detail.Name = "detail";
            // 
            // textBoxSerial
            // 
            this.textBoxSerial.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.5D));
            this.textBoxSerial.Name = "textBoxSerial";
            this.textBoxSerial.Size = new SizeU(Unit.Cm(7.5D), Unit.Cm(1.5D));
            this.textBoxSerial.StyleName = "Header";
            this.textBoxSerial.Value = "= Fields.Serial";
            // 
            // textBoxType
            // 
            this.textBoxType.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.3D));
            this.textBoxType.Name = "textBoxType";
            this.textBoxType.Size = new SizeU(Unit.Cm(7.5D), Unit.Cm(1.5D));
            this.textBoxType.StyleName = "Text";
            this.textBoxType.Value = "= Fields.TypeName";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Serial", System.Data.DbType.String, "= Parameters.Serial.Value"));
            // Serials are unique only within a company, so the label is the current company's one.
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@CompanyId", System.Data.DbType.Int32, Salary.Classes.User.CompanyId));
            this.sqlDataSource1.SelectCommand = "SELECT c.Serial, t.[type] AS TypeName\r\n  FROM [dbo].[Component] c INNER JOIN [dbo].[type] t ON t.ID = c.[Type]\r\nWHERE  c.Serial = @Serial and c.CompanyId = @CompanyId";
            // 
            // Components
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "Components";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(2D), Unit.Mm(2D), Unit.Mm(2D), Unit.Mm(2D));
            reportParameter1.Name = "Serial";
            this.ReportParameters.Add(reportParameter1);
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(14D);
            styleRule1.Style.TextAlign = HorizontalAlign.Center;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule2.Style.Font.Name = "IRANSansX";
            styleRule2.Style.Font.Size = Unit.Point(10D);
            styleRule2.Style.TextAlign = HorizontalAlign.Center;
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1,
            styleRule2});
            this.Width = Unit.Cm(7.5D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
