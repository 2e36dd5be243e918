/*
 * Builds an A4 salary slip in code: label and amount rows for additions, deductions and totals,
 * filled from one view row selected by the Year, Month and PersonId parameters.
 */
namespace Salary.Reports
{
    using System.Linq;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using L = SalaryFishLayout;

    /// <summary>
    /// The slip layout from 1402 until month 8 of 1404, on A4 paper, from the same view as
    /// SalaryFish1405 (salary.vSalaryFishWithImage) without the logo and the person's photo.
    /// Parameters: CompanyName, PersonId, Year, Month.
    /// </summary>
    public class SalaryFishNew : Telerik.Reporting.Report
    {
        private DetailSection detail;
        private SqlDataSource sqlDataSource1;

        public SalaryFishNew()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The totals start below the 19 addition rows, which outnumber the 8 deduction rows, so
        /// the detail height follows the additions.
        /// </summary>
        private void InitializeComponent()
        {
            this.detail = new DetailSection();
            this.sqlDataSource1 = L.DataSource("[WorkTime].[salary].[vSalaryFishWithImage]");
            // Net pay is rounded down to whole thousands, as on SalaryFish1405.
            this.sqlDataSource1.CalculatedFields.Add(new CalculatedField("KasrHezar", typeof(uint), " = (Fields.Additions - Fields.Deductions) % 1000"));
            // 
            // detail
            // 
            this.detail.Name = "detail";
            var items = this.detail.Items;
            items.Add(L.Text("textBoxTitle", "= Format(\"{0} {1}\", \"فیش حقوقی\", Parameters.CompanyName.Value)", 0D, 0D, 20D, 0.8D, true, HorizontalAlign.Center));
            items.Add(L.Text("textBoxMonth", "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.MonthName + \" ماه \" + Fields.Year)", 0D, 0.8D, 20D, 0.6D, false, HorizontalAlign.Center));
            items.Add(L.Text("textBoxNotApproved", "= iif ( Fields.IsApproved <> true , \"تایید نشده\" , \"\")", 0D, 0D, 4D, 0.8D, true, HorizontalAlign.Left));
            items.Add(L.Text("textBoxFullName", "= Fields.FullName", 10D, 1.6D, 10D));
            items.Add(L.Text("textBoxPersonalNumber", "= \"کد پرسنلی : \" + Fields.PersonalNumber", 0D, 1.6D, 10D));
            items.Add(L.Text("textBoxWorkDays", "= \"کارکرد (روز) : \" + Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.WorkDays, \"##,#0.#\")", 10D, 2.2D, 10D));
            items.Add(L.Text("textBoxOverTimeHours", "=IIf(Fields.KarSaati = true, \"کارکرد (ساعت) : \", \"اضافه کار (ساعت) : \") + Fields.OverTimeHours", 0D, 2.2D, 10D));
            items.Add(L.Text("textBoxAdditionsHeader", "مزایا", 10D, 3D, 10D, 0.6D, true, HorizontalAlign.Center));
            items.Add(L.Text("textBoxDeductionsHeader", "کسورات", 0D, 3D, 10D, 0.6D, true, HorizontalAlign.Center));
            var additions = L.AdditionRows.Concat(new[] { ("حق همسر:", "Spouse") }).ToArray();
            double bottom = L.Rows(items, "textBoxAdd", additions, 10D, 3.6D, 10D);
            var deductions = L.DeductionRows.Concat(new[] { ("کسر هزار ریال :", "KasrHezar") }).ToArray();
            L.Rows(items, "textBoxDec", deductions, 0D, 3.6D, 10D);
            var totals = new (string Label, string Field)[]
            {
                ("جمع مزایا:", "Additions"),
                ("جمع کسورات:", "Deductions + Fields.KasrHezar"),
                ("خالص پرداختی :", "Additions - Fields.Deductions - Fields.KasrHezar"),
            };
            bottom = L.Rows(items, "textBoxTotal", totals, 0D, bottom + 0.2D, 20D);
            items.Add(L.Text("textBoxExplain", "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.Explain)", 0D, bottom, 20D, 1.4D));
            this.detail.Height = Unit.Cm(bottom + 1.4D);
            // 
            // SalaryFishNew
            // 
            this.DataSource = this.sqlDataSource1;
            ReportLayout.Page(this, "SalaryFishNew", this.detail, 20D, 5D, System.Drawing.Printing.PaperKind.A4);
            this.ReportParameters.Add(ReportLayout.Parameter("CompanyName", null));
            this.ReportParameters.Add(ReportLayout.Parameter("PersonId"));
            this.ReportParameters.Add(ReportLayout.Parameter("Year"));
            this.ReportParameters.Add(ReportLayout.Parameter("Month"));
        }
    }
}
