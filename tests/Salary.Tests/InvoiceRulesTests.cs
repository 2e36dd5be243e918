extern alias program;
using System;
using Xunit;
using DatabaseOperator = program::Salary.Classes.DatabaseOperator;
using InvoiceLine = program::Salary.FormalFactors;
using InvoiceTotal = program::Salary.Classes.Aggregates.FarmalInvoiceSumFunctionWithTax;

namespace Salary.Tests
{
    /// <summary>
    /// The sale invoice dialog's total (AddFactor): its footer takes the tax and toll rates of the
    /// invoice's date and adds both to each line's discounted amount.
    /// </summary>
    public class InvoiceRulesTests
    {
        [Fact]
        public void TotalTakesTheRatesOfTheInvoiceDate()
        {
            var rows = new[]
            {
                new InvoiceLine { Phi = 2800, Count = 1 },
                new InvoiceLine { Phi = 1000, Count = 3, Discount = 500 },
            };

            // As AddFactor does when the invoice's date is set.
            long Total(DateTime date)
            {
                var coefs = DatabaseOperator.GetTaxCoef(date);
                var footer = new InvoiceTotal { TaxCoef = coefs.TaxCoef, RollCoef = coefs.TollCoef };
                return footer.AggregationExpression.Compile()(rows);
            }

            // Up to the last day of 1402 (as the date picker gives it): tax 6% and toll 3%.
            Assert.Equal(3052 + 2725, Total(new DateTime(2024, 3, 19)));
            // From 1403: tax 10% and no toll.
            Assert.Equal(3080 + 2750, Total(new DateTime(2024, 3, 20)));
        }
    }
}
