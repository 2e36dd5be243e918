namespace Salary.Reports
{
    using System.Collections.Generic;
    using L = ReportLayout;

    /// <summary>
    /// The list of ink uses and sales (dbo.InkUseAndSell) given by their ids: customer, date, ink,
    /// purpose, invoice number and cost. The ids go to the query as one comma-separated parameter.
    /// </summary>
    public partial class Ink : Telerik.Reporting.Report
    {
        public Ink(List<int> ids)
        {
            InitializeComponent();
            this.ReportParameters["Ids"].Value = string.Join(",", ids);
        }

        private void InitializeComponent()
        {
            // Header text and data field of each column, right to left as the list is read.
            var columns = new (string Header, string Value, double Width, string Format)[]
            {
                ("مشتری", "= Fields.CustomerNo + \" - \" + Fields.CampanyName", 5D, null),
                ("تاریخ", "= Fields.UseDate", 2.2D, "{0:yyyy/MM/dd}"),
                ("جوهر", "= Fields.InkName", 3.5D, null),
                ("نوع", "= Fields.Purpose", 2.3D, null),
                ("شماره فاکتور", "= Fields.factorNo", 2.2D, null),
                ("مبلغ", "= Fields.Cost", 2.8D, "{0:N0}"),
            };
            var dataSource = L.Sql("sqlDataSource1", "Main", "SELECT i.UseDate, i.factorNo, i.Cost, k.Name AS InkName, t.Name AS Purpose, c.CustomerNo, c.CampanyName\r\n  FROM [dbo].[InkUseAndSell] i\r\n  JOIN [dbo].[customers] c ON c.customerID = i.fkCustomerId\r\n  LEFT JOIN [dbo].[InkSellCategory] k ON k.ID = i.fkInkID\r\n  LEFT JOIN [dbo].[InkUseType] t ON t.ID = i.fkPurposeID\r\nWHERE  ',' + @Ids + ',' LIKE '%,' + CAST(i.ID AS nvarchar(12)) + ',%'\r\nORDER BY i.UseDate, i.ID");
            dataSource.Parameters.Add(L.FromParameter("Ids", System.Data.DbType.String));
            L.List(this, "Ink", 18D, "جوهر", dataSource, columns, persian: true);
            this.ReportParameters.Add(L.Parameter("Ids", null));
        }
    }
}
