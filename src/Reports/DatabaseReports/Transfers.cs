namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The address label of a shipment (بارنامه): the sender company, the three address lines of
    /// dbo.Transfers, the number of packages and what they hold, and a QR code of the receipt
    /// link, for the Id and QRCode parameters. Built with showLastTransfer true it shows the newest
    /// transfer instead of Id (the customers page saves a new transfer and prints it before its
    /// id is read back).
    /// </summary>
    public partial class Transfers : Telerik.Reporting.Report
    {
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxTitle;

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
            InitializeComponent();
            this.textBoxTitle.Value = title;
            if (showLastTransfer)
            {
                this.sqlDataSource1.SelectCommand += "(SELECT MAX(Id) FROM [dbo].[Transfers])";
            }
            else
            {
                this.sqlDataSource1.Parameters.Add(L.FromParameter("Id"));
                this.sqlDataSource1.SelectCommand += "@Id";
            }
        }

        private void InitializeComponent()
        {
            // The transfer the label is for is appended by the constructor: the Id parameter, or the
            // newest transfer.
            this.sqlDataSource1 = L.Sql("sqlDataSource1", "Main", "SELECT t.Id, t.Address1, t.Address2, t.Address3, t.NoPackages, t.HasFactor, t.HasServicePapar, t.TrasnferDate, t.Explain,\r\n       m.Description AS TransferMethod, d.Description AS Door2DoorMethod, co.CompanyName AS SenderName, co.Phone AS SenderPhone\r\n  FROM [dbo].[Transfers] t\r\n  INNER JOIN [dbo].[customers] c ON c.customerID = t.fkCustomerID\r\n  LEFT JOIN [cfg].[tCompany] co ON co.Id = c.MasterComanyId\r\n  LEFT JOIN [dbo].[TransfersMothods] m ON m.pkId = t.fkTransferMethod\r\n  LEFT JOIN [dbo].[tbl_Door2doorServices] d ON d.pkId = t.fkDoor2DoorTransferMethod\r\nWHERE  t.Id = ");
            this.textBoxTitle = L.Text("textBoxTitle", "Header", 0D, 10D, 0.8D, null);
            var textBoxSender = L.Text("textBoxSender", "Text", 0.9D, 10D, 1.2D, "= \"فرستنده: \" + Fields.SenderName + \" - تلفن \" + Fields.SenderPhone + \" - شماره \" + Fields.Id + \" - تاریخ \" + Format(\"{0:yyyy/MM/dd}\", Fields.TrasnferDate)", persian: true);
            var barcodeQRCode = new Barcode
            {
                Encoder = new Telerik.Reporting.Barcodes.QRCodeEncoder(),
                Location = new PointU(Unit.Cm(6.4D), Unit.Cm(5.7D)),
                Name = "barcodeQRCode",
                Size = new SizeU(Unit.Cm(3.6D), Unit.Cm(3.6D)),
                Value = "= Parameters.QRCode.Value",
            };
            this.DataSource = this.sqlDataSource1;
            L.Page(this, "Transfers", L.Detail(9.6D,
                this.textBoxTitle,
                textBoxSender,
                L.Text("textBoxAddress1", "Header", 2.2D, 10D, 1.6D, "= Fields.Address1"),
                L.Text("textBoxAddress2", "Text", 3.9D, 10D, 0.8D, "= Fields.Address2"),
                L.Text("textBoxAddress3", "Text", 4.8D, 10D, 0.8D, "= Fields.Address3"),
                L.Text("textBoxPackages", "Text", 5.7D, 6.3D, 3.6D, "= \"تعداد بسته: \" + Fields.NoPackages + IIf(IsNull(Fields.HasFactor, False), \" - همراه فاکتور\", \"\") + IIf(IsNull(Fields.HasServicePapar, False), \" - همراه برگه سرویس\", \"\") + \" - \" + Fields.TransferMethod + IIf(IsNull(Fields.Door2DoorMethod, \"\") = \"\", \"\", \" - \" + Fields.Door2DoorMethod) + IIf(IsNull(Fields.Explain, \"\") = \"\", \"\", \" - \" + Fields.Explain)"),
                barcodeQRCode), 10D, 3D);
            this.ReportParameters.Add(L.Parameter("Id"));
            this.ReportParameters.Add(L.Parameter("QRCode", null));
            this.StyleSheet.Add(L.Style("Header", 11D, HorizontalAlign.Right, bold: true));
            this.StyleSheet.Add(L.Style("Text", 9D, HorizontalAlign.Right));
        }
    }
}
