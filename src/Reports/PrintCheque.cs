namespace Salary.Reports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The text printed on a cheque leaf: its date, the amount in digits and in words, and the
    /// payee with the national number, from dbo.Cheques for the ChequeId parameter.
    /// </summary>
    public partial class PrintCheque : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxDate;
        private Telerik.Reporting.TextBox textBoxAmountWords;
        private Telerik.Reporting.TextBox textBoxPayee;
        private Telerik.Reporting.TextBox textBoxAmount;

        public PrintCheque()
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
            this.textBoxDate = new TextBox();
            this.textBoxAmountWords = new TextBox();
            this.textBoxPayee = new TextBox();
            this.textBoxAmount = new TextBox();
            this.sqlDataSource1 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(7D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxDate,
            this.textBoxAmountWords,
            this.textBoxPayee,
            this.textBoxAmount});
            this.detail.Name = "detail";
            // 
            // textBoxDate
            // 
            this.textBoxDate.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBoxDate.Format = "{0:yyyy/MM/dd}";
            this.textBoxDate.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.5D));
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.Size = new SizeU(Unit.Cm(4D), Unit.Cm(0.8D));
            this.textBoxDate.StyleName = "Text";
            this.textBoxDate.Value = "= Fields.Date";
            // 
            // textBoxAmountWords
            // 
            this.textBoxAmountWords.Location = new PointU(Unit.Cm(0D), Unit.Cm(2D));
            this.textBoxAmountWords.Name = "textBoxAmountWords";
            this.textBoxAmountWords.Size = new SizeU(Unit.Cm(16D), Unit.Cm(0.8D));
            this.textBoxAmountWords.StyleName = "Text";
            this.textBoxAmountWords.Value = "= Salary.Classes.PNumberTString.num2str(Fields.Amount) + \" ریال\"";
            // 
            // textBoxPayee
            // 
            this.textBoxPayee.Location = new PointU(Unit.Cm(0D), Unit.Cm(3.2D));
            this.textBoxPayee.Name = "textBoxPayee";
            this.textBoxPayee.Size = new SizeU(Unit.Cm(16D), Unit.Cm(0.8D));
            this.textBoxPayee.StyleName = "Text";
            this.textBoxPayee.Value = "= Fields.Name + IIf(IsNull(Fields.NationalNo, \"\") = \"\", \"\", \" - کد ملی \" + Fields.NationalNo)";
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Format = "{0:N0}";
            this.textBoxAmount.Location = new PointU(Unit.Cm(0D), Unit.Cm(4.4D));
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.8D));
            this.textBoxAmount.StyleName = "Text";
            this.textBoxAmount.Value = "= Fields.Amount";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Main";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@ChequeId", System.Data.DbType.Int32, "= Parameters.ChequeId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT Name, NationalNo, Amount, Date\r\n  FROM [dbo].[Cheques]\r\nWHERE  pkId = @ChequeId";
            // 
            // PrintCheque
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "PrintCheque";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D));
            reportParameter1.Name = "ChequeId";
            reportParameter1.Type = ReportParameterType.Integer;
            this.ReportParameters.Add(reportParameter1);
            StyleRule styleRule1 = new StyleRule();
            styleRule1.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule1.Style.Font.Name = "IRANSansX";
            styleRule1.Style.Font.Size = Unit.Point(10D);
            styleRule1.Style.TextAlign = HorizontalAlign.Right;
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1});
            this.Width = Unit.Cm(16D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
