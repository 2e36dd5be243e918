using Salary.Models.WorkTime;
using System;
using System.Linq;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// AddTax.BtnCalc_Click turns each vTaxCompute row of the month into a Tax row with ToTax.
    /// </summary>
    public class TaxMapperTests
    {
        [Fact]
        public void ToTax_copies_every_computed_column_to_the_tax_row()
        {
            var source = new vTaxCompute();
            var columns = typeof(vTaxCompute).GetProperties();
            for (int i = 0; i < columns.Length; i++)
            {
                var type = Nullable.GetUnderlyingType(columns[i].PropertyType) ?? columns[i].PropertyType;
                columns[i].SetValue(source, Convert.ChangeType(i + 1, type));
            }

            var tax = source.ToTax();

            foreach (var column in columns)
                Assert.Equal(column.GetValue(source), typeof(Tax).GetProperty(column.Name).GetValue(tax));
            // A Tax column the view does not compute would stay at its default.
            Assert.Equal(new[] { "Id", "RowVersion", "tbl_Persons" },
                typeof(Tax).GetProperties().Select(x => x.Name).Except(columns.Select(x => x.Name)).OrderBy(x => x));
        }
    }
}
