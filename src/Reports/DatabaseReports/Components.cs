namespace Salary.Reports.DatabaseReports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = ReportLayout;

    /// <summary>
    /// The serial label of a component of the current company: its serial and its type, from
    /// dbo.Component for the Serial parameter. Made with a serial list, it prints one label for each
    /// listed serial instead.
    /// </summary>
    public partial class Components : Telerik.Reporting.Report
    {
        private Telerik.Reporting.SqlDataSource sqlDataSource1;

        public Components()
        {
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
            this.sqlDataSource1 = L.Sql("sqlDataSource1", "Main", "SELECT c.Serial, t.[type] AS TypeName\r\n  FROM [dbo].[Component] c INNER JOIN [dbo].[type] t ON t.ID = c.[Type]\r\nWHERE  c.Serial = @Serial and c.CompanyId = @CompanyId");
            this.sqlDataSource1.Parameters.Add(L.FromParameter("Serial", System.Data.DbType.String));
            // Serials are unique only within a company, so the label is the current company's one.
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@CompanyId", System.Data.DbType.Int32, Salary.Classes.User.CompanyId));
            this.DataSource = this.sqlDataSource1;
            L.Page(this, "Components", L.Detail(4.5D,
                L.Text("textBoxSerial", "Header", 0.5D, 7.5D, 1.5D, "= Fields.Serial"),
                L.Text("textBoxType", "Text", 2.3D, 7.5D, 1.5D, "= Fields.TypeName")), 7.5D, 2D);
            this.ReportParameters.Add(L.Parameter("Serial", null));
            this.StyleSheet.Add(L.Style("Header", 14D, HorizontalAlign.Center, bold: true));
            this.StyleSheet.Add(L.Style("Text", 10D, HorizontalAlign.Center));
        }
    }
}
