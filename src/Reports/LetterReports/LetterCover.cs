namespace Salary.Reports.LetterReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The envelope (cover) of a letter: its receiver, the receiver's group and the letter number,
    /// from dbo.Letters_View for the LetterId parameter.
    /// </summary>
    public partial class LetterCover : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        private Telerik.Reporting.TextBox textBoxRecepiant;
        private Telerik.Reporting.TextBox textBoxGroup;
        private Telerik.Reporting.TextBox textBoxLetterNo;

        public LetterCover()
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
            this.textBoxRecepiant = new TextBox();
            this.textBoxGroup = new TextBox();
            this.textBoxLetterNo = new TextBox();
            this.sqlDataSource1 = new SqlDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(3.6D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.textBoxRecepiant,
            this.textBoxGroup,
            this.textBoxLetterNo});
            this.detail.Name = "detail";
            // 
            // textBoxRecepiant
            // 
            this.textBoxRecepiant.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.2D));
            this.textBoxRecepiant.Name = "textBoxRecepiant";
            this.textBoxRecepiant.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1D));
            this.textBoxRecepiant.StyleName = "Header";
            this.textBoxRecepiant.Value = "= \"گیرنده: \" + Fields.RecepiantTitle";
            // 
            // textBoxGroup
            // 
            this.textBoxGroup.Location = new PointU(Unit.Cm(0D), Unit.Cm(1.3D));
            this.textBoxGroup.Name = "textBoxGroup";
            this.textBoxGroup.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1D));
            this.textBoxGroup.StyleName = "Text";
            this.textBoxGroup.Value = "= Fields.GroupTitle";
            // 
            // textBoxLetterNo
            // 
            this.textBoxLetterNo.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.4D));
            this.textBoxLetterNo.Name = "textBoxLetterNo";
            this.textBoxLetterNo.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1D));
            this.textBoxLetterNo.StyleName = "Text";
            this.textBoxLetterNo.Value = "= \"شماره نامه: \" + Fields.LetterNo";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.Letters";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@LetterId", System.Data.DbType.Int32, "= Parameters.LetterId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT LetterNo, RecepiantTitle, GroupTitle\r\n  FROM [dbo].[Letters_View]\r\nWHERE  LetterId = @LetterId";
            // 
            // LetterCover
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "LetterCover";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D));
            reportParameter1.Name = "LetterId";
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
