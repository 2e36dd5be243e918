extern alias program;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Xunit;
using BuyLine = program::Salary.FormalBuyInvoices;
using BuyTotal = program::Salary.Classes.Aggregates.FarmalBuyInvoiceSumFunction;
using BuyTotalWithTax = program::Salary.Classes.Aggregates.FarmalBuyInvoiceSumFunctionWithTax;
using ReportLine = program::Salary.FormalFactorsReport;
using SumLong = program::Salary.Classes.Aggregates.SumLongFunction;
using Words = program::Salary.Classes.PNumberTString;

namespace Salary.Tests
{
    /// <summary>
    /// Formal invoices: the buy invoice dialog's footer totals (AddFormalBuyInvoice), the amount in
    /// words the invoice list copies (FormalFactors' BtnCopy_Click), and the database functions the
    /// invoice list and the tax office window read. The tax message itself (TaxInvoiceHeader and
    /// its body lines) is filled inside SendTaxInvoiceMessage's private send method, a WPF window
    /// that Mono cannot create, so it is not built here.
    /// </summary>
    public class FormalInvoiceTests
    {
        private static readonly BuyLine[] BuyRows =
        {
            new BuyLine { Phi = 1000, Count = 3, Discount = 500, Tax = 250 },
            new BuyLine { Phi = 2800, Count = 1, Tax = 280, Charges = 84 },
        };

        [Fact]
        public void Buy_invoice_footer_sums_amounts_tax_and_charges()
        {
            Assert.Equal(5300, new BuyTotal().AggregationExpression.Compile()(BuyRows));
            Assert.Equal(5300 + 530 + 84, new BuyTotalWithTax().AggregationExpression.Compile()(BuyRows));

            var sum = new SumLong { SourceField = "Tax" };
            var total = sum.AggregationExpression.Compile();
            Assert.Equal(530, total(BuyRows));
            // A new field drops the property found for the old one.
            sum.SourceField = "Charges";
            Assert.Equal(84, total(BuyRows));
        }

        [Fact]
        public void Sums_skip_missing_rows_fields_and_values()
        {
            Assert.Equal(0, new BuyTotal().AggregationExpression.Compile()(new BuyLine[0]));
            Assert.Equal(0, new BuyTotalWithTax().AggregationExpression.Compile()(new BuyLine[0]));

            // The VAT of invoice lines is a nullable double: empty rows and values add nothing, and
            // each value is rounded to the even whole rial.
            var vat = new SumLong { SourceField = "VAT_Tax" }.AggregationExpression.Compile();
            Assert.Equal(2 + 4, vat(new object[] { null, new ReportLine { VAT_Tax = 2.5 }, new ReportLine(), new ReportLine { VAT_Tax = 3.5 } }));
            Assert.Equal(0, vat(null));
            Assert.Equal(0, new SumLong { SourceField = "Toll" }.AggregationExpression.Compile()(new object[] { new ReportLine { VAT_Toll = 90 } }));
        }

        [Fact]
        public void Invoice_amount_is_copied_in_words()
        {
            Assert.Equal("یک میلیون و دویست و پنجاه هزار", Words.num2str(1250000));
        }

        [Theory]
        [InlineData(0, "صفر")]
        [InlineData(7, "هفت")]
        [InlineData(13, "سیزده")]
        [InlineData(40, "چهل")]
        [InlineData(45, "چهل و پنج")]
        [InlineData(305, "سیصد و پنج")]
        [InlineData(1000, "یک هزار")]
        [InlineData(2000017, "دو میلیون و هفده")]
        [InlineData(-12, "منفی دوازده")]
        public void Number_words_cover_each_part_of_a_group(long number, string words)
        {
            Assert.Equal(words, Words.num2str(number));
        }

        private static string Sql(IQueryable query) => ((ObjectQuery)query).ToTraceString();

        [Fact]
        public void Invoice_functions_turn_into_sql()
        {
            using (var db = new DatabaseEntities())
            {
                // The send window's totals of one invoice, as it asks for a return.
                var headerId = 5;
                Assert.Contains("[dbo].[FormalInvoiceTotalForTax](@company, @isReturnInvoice, @isCanceled)", Sql(db.FormalInvoiceTotalForTax(2, true, false).Where(x => headerId == x.fkHeaderID)));
                // The invoice list's missing numbers.
                Assert.Contains("[dbo].[GetMissedFormalSellInvoices](@masterCompanyId)", Sql(db.GetMissedFormalSellInvoices(2)));
            }
        }
    }
}
