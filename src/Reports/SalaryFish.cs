/*
 * Builds the slip in one detail section: header lines, then additions and deductions side by side,
 * then totals placed under the additions column's bottom, which also sets the section height.
 */
namespace Salary.Reports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = SalaryFishLayout;

    /// <summary>
    /// The slip layout of the years before 1402, on A5 paper, from dbo.vSalaryDetail. The list page
    /// sets none of its parameters, so the viewer asks for the person, year and month.
    /// </summary>
    public class SalaryFish : Telerik.Reporting.Report
    {
        private DetailSection detail;
        private SqlDataSource sqlDataSource1;

        public SalaryFish()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.detail = new DetailSection();
            this.sqlDataSource1 = L.DataSource("[WorkTime].[dbo].[vSalaryDetail]");
            // 
            // detail
            // 
            this.detail.Name = "detail";
            var items = this.detail.Items;
            items.Add(L.Text("textBoxTitle", "فیش حقوقی", 0D, 0D, 13.8D, 0.8D, true, HorizontalAlign.Center));
            items.Add(L.Text("textBoxMonth", "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.Month + \" / \" + Fields.Year)", 0D, 0.8D, 13.8D, 0.6D, false, HorizontalAlign.Center));
            items.Add(L.Text("textBoxFullName", "= Fields.FullName", 6.9D, 1.6D, 6.9D));
            items.Add(L.Text("textBoxPersonalNumber", "= \"کد پرسنلی : \" + Fields.PersonalNumber", 0D, 1.6D, 6.9D));
            items.Add(L.Text("textBoxWorkDays", "= \"کارکرد (روز) : \" + Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.WorkDays, \"##,#0.#\")", 6.9D, 2.2D, 6.9D));
            items.Add(L.Text("textBoxOverTimeHours", "= \"اضافه کار (ساعت) : \" + Fields.OverTimeHours", 0D, 2.2D, 6.9D));
            items.Add(L.Text("textBoxAdditionsHeader", "مزایا", 6.9D, 3D, 6.9D, 0.6D, true, HorizontalAlign.Center));
            items.Add(L.Text("textBoxDeductionsHeader", "کسورات", 0D, 3D, 6.9D, 0.6D, true, HorizontalAlign.Center));
            double bottom = L.Rows(items, "textBoxAdd", L.AdditionRows, 6.9D, 3.6D, 6.9D);
            L.Rows(items, "textBoxDec", L.DeductionRows, 0D, 3.6D, 6.9D);
            var totals = new (string Label, string Field)[]
            {
                ("جمع مزایا:", "Additions"),
                ("جمع کسورات:", "Deductions"),
                ("خالص پرداختی :", "Total"),
            };
            bottom = L.Rows(items, "textBoxTotal", totals, 0D, bottom + 0.2D, 13.8D);
            this.detail.Height = Unit.Cm(bottom);
            // 
            // SalaryFish
            // 
            this.DataSource = this.sqlDataSource1;
            ReportLayout.Page(this, "SalaryFish", this.detail, 13.8D, 5D, System.Drawing.Printing.PaperKind.A5);
            foreach (var name in new[] { "Year", "Month", "PersonId" })
            {
                var parameter = ReportLayout.Parameter(name);
                parameter.Visible = true;
                this.ReportParameters.Add(parameter);
            }
        }
    }
}
