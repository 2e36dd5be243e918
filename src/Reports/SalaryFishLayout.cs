namespace Salary.Reports
{
    using System.Collections.Generic;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The parts shared by the plain slip layouts SalaryFish and SalaryFishNew: text boxes placed
    /// in centimetres, label and value rows, and the slip's data source.
    /// </summary>
    internal static class SalaryFishLayout
    {
        /// <summary>
        /// The slip's figures, additions first and deductions second, as (label, field).
        /// </summary>
        public static readonly (string Label, string Field)[] AdditionRows =
        {
            ("حقوق ماهیانه :", "Hoghogh"),
            ("اضافه کار :", "Azefekar"),
            ("حق ماموریت :", "Mission"),
            ("حق فرزندان:", "Aelemandi"),
            ("حق مسکن :", "House"),
            ("حق بن کارگری :", "Bon"),
            ("سنوات :", "Sanavat"),
            ("مزایا :", "Benefit"),
            ("پاداش :", "Reward"),
            ("کارانه :", "Karaneh"),
            ("آمد و شد :", "Transportation"),
            ("هزینه کرد ماموریت :", "MissionCost"),
            ("خودرو :", "Car"),
            ("حق کار در روز تعطیل :", "JomeKari"),
            ("عیدی :", "Eidy"),
            ("خرید مرخصی :", "BuyLeaves"),
            ("کمک هزینه تغذیه :", "MealAllowance"),
            ("سایر مزایا :", "OtherAdds"),
        };

        public static readonly (string Label, string Field)[] DeductionRows =
        {
            ("حق بیمه :", "Insurance"),
            ("جریمه تاخیر :", "JarimehTaakhir"),
            ("وام :", "Loan"),
            ("مساعدی :", "Mosaedi"),
            ("بیمه تکمیلی :", "BimehTakmili"),
            ("مالیات :", "Tax"),
            ("سایر کسورات :", "OtherPenalty"),
        };

        public static TextBox Text(string name, string value, double left, double top, double width, double height = 0.6D, bool bold = false, HorizontalAlign align = HorizontalAlign.Right)
        {
            var textBox = new TextBox
            {
                Name = name,
                Value = value,
                Location = new PointU(Unit.Cm(left), Unit.Cm(top)),
                Size = new SizeU(Unit.Cm(width), Unit.Cm(height)),
            };
            textBox.Style.Font.Name = ReportLayout.FontName;
            textBox.Style.Font.Size = Unit.Point(bold ? 10D : 8D);
            textBox.Style.Font.Bold = bold;
            textBox.Style.TextAlign = align;
            textBox.Style.VerticalAlign = VerticalAlign.Middle;
            return textBox;
        }

        /// <summary>
        /// One row per figure from top down: the label on the right half of the column, the amount
        /// (as "N0") on the left half. Returns the top of the row after the last one.
        /// </summary>
        public static double Rows(List<ReportItemBase> items, string namePrefix, (string Label, string Field)[] rows, double left, double top, double width)
        {
            double half = width / 2;
            for (int i = 0; i < rows.Length; i++)
            {
                items.Add(Text(namePrefix + "Label" + i, rows[i].Label, left + half, top, half));
                var value = Text(namePrefix + "Value" + i, "= Fields." + rows[i].Field, left, top, half, align: HorizontalAlign.Left);
                value.Format = "{0:N0}";
                items.Add(value);
                top += 0.6D;
            }
            return top;
        }

        /// <summary>
        /// The slip row of one person and month, read through the WorkTime connection string.
        /// </summary>
        public static SqlDataSource DataSource(string view)
        {
            return ReportLayout.Sql("sqlDataSource1", "WorkTime", "SELECT *\r\n  FROM " + view + "\r\nWHERE  Year = @Year and Month = @Month and PersonId = @PersonId", "Year", "Month", "PersonId");
        }
    }
}
