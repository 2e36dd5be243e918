namespace Salary.Reports.DatabaseReports
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Reporting;
    using L = ReportLayout;

    /// <summary>
    /// The value list (لیست ارزش) of the chosen shipments: one row per transfer of dbo.Transfers
    /// with its date, receiver, number of packages and declared value. Each id is sent as a SQL
    /// parameter of its own.
    /// </summary>
    public partial class TransfersValues : Telerik.Reporting.Report
    {
        private Telerik.Reporting.SqlDataSource sqlDataSource1;

        public TransfersValues(List<int> ids)
        {
            InitializeComponent();
            for (int i = 0; i < ids.Count; i++)
            {
                this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Id" + i, System.Data.DbType.Int32, ids[i]));
            }
            // No ids gives IN (NULL), which matches no row.
            this.sqlDataSource1.SelectCommand += "(" + (ids.Count == 0 ? "NULL" : string.Join(", ", ids.Select((x, i) => "@Id" + i))) + ")\r\nORDER BY t.Id";
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the list is read.
            var columns = new (string Header, string Value, double Width, string Format)[]
            {
                ("شماره", "= Fields.Id", 1.6D, null),
                ("تاریخ", "= Fields.TrasnferDate", 2.2D, "{0:yyyy/MM/dd}"),
                ("گیرنده", "= Fields.Receiver", 7.4D, null),
                ("تعداد بسته", "= Fields.NoPackages", 1.8D, "{0:N0}"),
                ("ارزش (ریال)", "= Fields.Value", 3D, "{0:N0}"),
            };
            // The id list is appended by the constructor.
            this.sqlDataSource1 = L.Sql("sqlDataSource1", "Main", "SELECT t.Id, t.TrasnferDate, ISNULL(NULLIF(t.CompanyNameReplacement, N''), c.CampanyName) AS Receiver, t.NoPackages, t.Value\r\n  FROM [dbo].[Transfers] t\r\n  INNER JOIN [dbo].[customers] c ON c.customerID = t.fkCustomerID\r\nWHERE  t.Id IN ");
            L.List(this, "TransfersValues", 16D, "لیست ارزش مرسولات", this.sqlDataSource1, columns, persian: true);
        }
    }
}
