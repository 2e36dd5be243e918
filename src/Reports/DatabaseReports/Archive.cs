namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The label of an archive receipt: the customer, the receipt number and the entrance date,
    /// from dbo.tbl_Archieves for the Id parameter.
    /// </summary>
    public partial class Archive : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxCustomer;
        private Telerik.Reporting.TextBox textBoxReceiptNo;
        private Telerik.Reporting.TextBox textBoxDate;

        public Archive()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ReportParameter reportParameter1 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxCustomer = new TextBox();
            this.textBoxReceiptNo = new TextBox();
            this.textBoxDate = new TextBox();
            this.sqlDataSource1 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(3.6D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxCustomer,
            this.textBoxReceiptNo,
            this.textBoxDate});
            this.detail.Name = "detail";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.2D));
            this.textBoxCustomer.Name = "textBoxCustomer";
            this.textBoxCustomer.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1D));
            this.textBoxCustomer.StyleName = "Header";
            this.textBoxCustomer.Value = "= Fields.CustomerNo + \" - \" + Fields.CampanyName";
            // 
            // textBoxReceiptNo
            // 
            this.textBoxReceiptNo.Location = new PointU(Unit.Cm(0D), Unit.Cm(1.3D));
            this.textBoxReceiptNo.Name = "textBoxReceiptNo";
            this.textBoxReceiptNo.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1D));
            this.textBoxReceiptNo.StyleName = "Text";
            this.textBoxReceiptNo.Value = "= \"شماره رسید بایگانی: \" + Fields.ReceiptNo";
            // 
            // textBoxDate
            // 
            this.textBoxDate.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.4D));
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1D));
            this.textBoxDate.StyleName = "Text";
            this.textBoxDate.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBoxDate.Format = "{0:yyyy/MM/dd}";
            this.textBoxDate.Value = "= Fields.EntranceDate";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Id", System.Data.DbType.Int32, "= Parameters.Id.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT a.ReceiptNo, a.EntranceDate, c.CustomerNo, c.CampanyName\r\n  FROM [dbo].[tbl_Archieves] a\r\n  JOIN [dbo].[customers] c ON c.customerID = a.fkCustomerID\r\nWHERE  a.ID = @Id";
            // 
            // Archive
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "Archive";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D));
            reportParameter1.Name = "Id";
            reportParameter1.Type = ReportParameterType.Integer;
            this.ReportParameters.Add(reportParameter1);
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(11D);
            styleRule1.Style.TextAlign = HorizontalAlign.Right;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule2.Style.Font.Name = "IRANSansX";
            styleRule2.Style.Font.Size = Unit.Point(10D);
            styleRule2.Style.TextAlign = HorizontalAlign.Right;
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1,
            styleRule2});
            this.Width = Unit.Cm(10D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
