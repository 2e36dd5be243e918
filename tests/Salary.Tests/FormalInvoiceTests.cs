extern alias program;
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
    /// words the invoice list copies (FormalFactors' BtnCopy_Click), and the tax numbers AddFactor
    /// stores. The tax message itself (TaxInvoiceHeader and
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

        [Fact]
        public void A_tax_number_holds_the_memory_id_date_serial_and_a_valid_check_digit()
        {
            var company = new program::Salary.tCompany { TaxMemoryId = "a1b2c3" };
            var data = new OMEGA.TaxCollection.TaxData(company.TaxMemoryId, company.PrivateKeyBase64, company.CertificateBase64);

            var (first, _) = data.GetInvoiceNumber(new System.DateTime(2024, 3, 20));
            var (internalNumber, taxId) = data.GetInvoiceNumber(new System.DateTime(2024, 3, 20));

            Assert.NotEqual(first, internalNumber);
            Assert.Matches("^[0-9A-F]{10}$", internalNumber);
            Assert.Equal(22, taxId.Length);
            Assert.Equal("A1B2C3" + "04D5A" + internalNumber, taxId.Substring(0, 21));
            var serial = System.Convert.ToInt64(internalNumber, 16).ToString("D12");
            Assert.True(Verhoeff("2363") && Verhoeff("65" + "1" + "66" + "2" + "67" + "3" + "019802" + serial + taxId[21]));
        }

        /// <summary>A number ending in its Verhoeff check digit checks to zero.</summary>
        private static bool Verhoeff(string digits)
        {
            int[,] d = { { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 2, 3, 4, 0, 6, 7, 8, 9, 5 }, { 2, 3, 4, 0, 1, 7, 8, 9, 5, 6 }, { 3, 4, 0, 1, 2, 8, 9, 5, 6, 7 }, { 4, 0, 1, 2, 3, 9, 5, 6, 7, 8 },
                { 5, 9, 8, 7, 6, 0, 4, 3, 2, 1 }, { 6, 5, 9, 8, 7, 1, 0, 4, 3, 2 }, { 7, 6, 5, 9, 8, 2, 1, 0, 4, 3 }, { 8, 7, 6, 5, 9, 3, 2, 1, 0, 4 }, { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 } };
            int[,] p = { { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 5, 7, 6, 2, 8, 3, 0, 9, 4 }, { 5, 8, 0, 3, 7, 9, 6, 1, 4, 2 }, { 8, 9, 1, 6, 0, 4, 3, 5, 7, 2 },
                { 9, 4, 5, 3, 1, 2, 6, 8, 7, 0 }, { 4, 2, 8, 6, 5, 7, 3, 9, 0, 1 }, { 2, 7, 9, 3, 8, 0, 6, 4, 1, 5 }, { 7, 0, 4, 6, 9, 1, 3, 2, 5, 8 } };
            var c = 0;
            for (var i = 0; i < digits.Length; i++)
                c = d[c, p[i % 8, digits[digits.Length - 1 - i] - '0']];
            return c == 0;
        }
    }
}
