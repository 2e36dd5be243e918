namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The address label of a shipment (بارنامه): the sender company, the three address lines of
    /// dbo.Transfers, the number of packages and what they hold, and a QR code of the receipt
    /// link, for the Id and QRCode parameters. Built with showLastTransfer true it shows the newest
    /// transfer instead of Id (the customers page saves a new transfer and prints it before its
    /// id is read back).
    /// </summary>
    public partial class Transfers : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.TextBox textBoxSender;
        private Telerik.Reporting.TextBox textBoxAddress1;
        private Telerik.Reporting.TextBox textBoxAddress2;
        private Telerik.Reporting.TextBox textBoxAddress3;
        private Telerik.Reporting.TextBox textBoxPackages;
        private Telerik.Reporting.Barcode barcodeQRCode;

        public Transfers() : this(false)
        {
        }

        public Transfers(bool showLastTransfer) : this(showLastTransfer, "بارنامه باربری")
        {
        }

        /// <summary>
        /// For TransfersPost, the same label under its own title.
        /// </summary>
        protected Transfers(bool showLastTransfer, string title)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            this.textBoxTitle.Value = title;
            if (showLastTransfer)
            {
                this.sqlDataSource1.SelectCommand += "(SELECT MAX(Id) FROM [dbo].[Transfers])";
            }
            else
            {
                this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Id", System.Data.DbType.Int32, "= Parameters.Id.Value"));
                this.sqlDataSource1.SelectCommand += "@Id";
            }
        }

        private void InitializeComponent()
        {
            ReportParameter reportParameter1 = new ReportParameter();
            ReportParameter reportParameter2 = new ReportParameter();
            this.detail = new DetailSection();
            this.textBoxTitle = new TextBox();
            this.textBoxSender = new TextBox();
            this.textBoxAddress1 = new TextBox();
            this.textBoxAddress2 = new TextBox();
            this.textBoxAddress3 = new TextBox();
            this.textBoxPackages = new TextBox();
            this.barcodeQRCode = new Barcode();
            this.sqlDataSource1 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(9.6D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxTitle,
            this.textBoxSender,
            this.textBoxAddress1,
            this.textBoxAddress2,
            this.textBoxAddress3,
            this.textBoxPackages,
            this.barcodeQRCode});
            this.detail.Name = "detail";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new SizeU(Unit.Cm(10D), Unit.Cm(0.8D));
            this.textBoxTitle.StyleName = "Header";
            // 
            // textBoxSender
            // 
            this.textBoxSender.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.9D));
            this.textBoxSender.Name = "textBoxSender";
            this.textBoxSender.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1.2D));
            this.textBoxSender.StyleName = "Text";
            this.textBoxSender.Value = "= \"فرستنده: \" + Fields.SenderName + \" - تلفن \" + Fields.SenderPhone + \" - شماره \" + Fields.Id + \" - تاریخ \" + Format(\"{0:yyyy/MM/dd}\", Fields.TrasnferDate)";
            this.textBoxSender.Culture = new System.Globalization.CultureInfo("fa-IR");
            // 
            // textBoxAddress1
            // 
            this.textBoxAddress1.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.2D));
            this.textBoxAddress1.Name = "textBoxAddress1";
            this.textBoxAddress1.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1.6D));
            this.textBoxAddress1.StyleName = "Header";
            this.textBoxAddress1.Value = "= Fields.Address1";
            // 
            // textBoxAddress2
            // 
            this.textBoxAddress2.Location = new PointU(Unit.Cm(0D), Unit.Cm(3.9D));
            this.textBoxAddress2.Name = "textBoxAddress2";
            this.textBoxAddress2.Size = new SizeU(Unit.Cm(10D), Unit.Cm(0.8D));
            this.textBoxAddress2.StyleName = "Text";
            this.textBoxAddress2.Value = "= Fields.Address2";
            // 
            // textBoxAddress3
            // 
            this.textBoxAddress3.Location = new PointU(Unit.Cm(0D), Unit.Cm(4.8D));
            this.textBoxAddress3.Name = "textBoxAddress3";
            this.textBoxAddress3.Size = new SizeU(Unit.Cm(10D), Unit.Cm(0.8D));
            this.textBoxAddress3.StyleName = "Text";
            this.textBoxAddress3.Value = "= Fields.Address3";
            // 
            // textBoxPackages
            // 
            this.textBoxPackages.Location = new PointU(Unit.Cm(0D), Unit.Cm(5.7D));
            this.textBoxPackages.Name = "textBoxPackages";
            this.textBoxPackages.Size = new SizeU(Unit.Cm(6.3D), Unit.Cm(3.6D));
            this.textBoxPackages.StyleName = "Text";
            this.textBoxPackages.Value = "= \"تعداد بسته: \" + Fields.NoPackages + IIf(IsNull(Fields.HasFactor, False), \" - همراه فاکتور\", \"\") + IIf(IsNull(Fields.HasServicePapar, False), \" - همراه برگه سرویس\", \"\") + \" - \" + Fields.TransferMethod + IIf(IsNull(Fields.Door2DoorMethod, \"\") = \"\", \"\", \" - \" + Fields.Door2DoorMethod) + IIf(IsNull(Fields.Explain, \"\") = \"\", \"\", \" - \" + Fields.Explain)";
            // 
            // barcodeQRCode
            // 
            this.barcodeQRCode.Encoder = new Telerik.Reporting.Barcodes.QRCodeEncoder();
            this.barcodeQRCode.Location = new PointU(Unit.Cm(6.4D), Unit.Cm(5.7D));
            this.barcodeQRCode.Name = "barcodeQRCode";
            this.barcodeQRCode.Size = new SizeU(Unit.Cm(3.6D), Unit.Cm(3.6D));
            this.barcodeQRCode.Value = "= Parameters.QRCode.Value";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            // The transfer the label is for is appended by the constructor: the Id parameter, or the
            // newest transfer.
            this.sqlDataSource1.SelectCommand = "SELECT t.Id, t.Address1, t.Address2, t.Address3, t.NoPackages, t.HasFactor, t.HasServicePapar, t.TrasnferDate, t.Explain,\r\n       m.Description AS TransferMethod, d.Description AS Door2DoorMethod, co.CompanyName AS SenderName, co.Phone AS SenderPhone\r\n  FROM [dbo].[Transfers] t\r\n  INNER JOIN [dbo].[customers] c ON c.customerID = t.fkCustomerID\r\n  LEFT JOIN [cfg].[tCompany] co ON co.Id = c.MasterComanyId\r\n  LEFT JOIN [dbo].[TransfersMothods] m ON m.pkId = t.fkTransferMethod\r\n  LEFT JOIN [dbo].[tbl_Door2doorServices] d ON d.pkId = t.fkDoor2DoorTransferMethod\r\nWHERE  t.Id = ";
            // 
            // Transfers
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "Transfers";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(3D), Unit.Mm(3D), Unit.Mm(3D), Unit.Mm(3D));
            reportParameter1.Name = "Id";
            reportParameter1.Type = ReportParameterType.Integer;
            reportParameter2.Name = "QRCode";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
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
            styleRule2.Style.Font.Size = Unit.Point(9D);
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
