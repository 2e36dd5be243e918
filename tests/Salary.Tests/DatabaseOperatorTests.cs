extern alias program;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;
using Export = program::Salary.Classes.Aggregates.Export;
using Operator = program::Salary.Classes.DatabaseOperator;

namespace Salary.Tests
{
    /// <summary>
    /// The commerce pages' shared rules in DatabaseOperator (tax coefficients by date, Persian
    /// digits and letters, Persian months, the result of a save) and the Excel number formats of
    /// the grid export.
    /// </summary>
    public class DatabaseOperatorTests
    {
        [Fact]
        public void Tax_coefficients_change_after_the_last_day_of_1402()
        {
            var before = Operator.GetTaxCoef(new DateTime(2024, 3, 18));
            var after = Operator.GetTaxCoef(new DateTime(2024, 3, 20));

            // From 1403 the tax has its own coefficient and no toll.
            Assert.NotEqual(before.TaxCoef, after.TaxCoef);
            Assert.True(before.TollCoef > 0);
            Assert.Equal(0, after.TollCoef);
            // 2024-03-19 is 1402/12/29: an invoice made in its afternoon still has the 1402 rates.
            Assert.Equal(before, Operator.GetTaxCoef(new DateTime(2024, 3, 19)));
            Assert.Equal(before, Operator.GetTaxCoef(new DateTime(2024, 3, 19, 15, 30, 0)));
        }

        [Fact]
        public void Digits_and_yeh_convert_to_Persian_and_back()
        {
            const string persian = "فاکتور ۱۴۰۳/۰۱/۱۵ مبلغ ۲٫۵";
            Assert.Equal(persian, Operator.ConvertNumbersToPersian("فاکتور 1403/01/15 مبلغ 2.5"));
            Assert.Equal("فاکتور 1403/01/15 مبلغ 2.5", Operator.ConvertNumbersToEnglish(persian));
            Assert.Null(Operator.ConvertNumbersToPersian(null));
            Assert.Null(Operator.ConvertNumbersToEnglish(null));

            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("۱,۲۳۴٫۵", Operator.ConvertNumbersToPersian(1234.5, "#,##0.0"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // Only the Arabic yeh is replaced; the Arabic kaf stays.
            Assert.Equal("علی كریمی", Operator.ConvertArabicLettersToPersian("علي كريمي"));
            Assert.Null(Operator.ConvertArabicLettersToPersian(null));
        }

        [Fact]
        public void Persian_month_covers_its_days_to_the_last_second()
        {
            Assert.Equal(29, Operator.GetStartEndDate(1402, 12, out var start, out var end));
            Assert.Equal(new DateTime(2024, 2, 20), start);
            Assert.Equal(new DateTime(2024, 3, 19, 23, 59, 59), end);

            // 1403 is a leap year: its Esfand has 30 days.
            Assert.Equal(30, Operator.GetNoDaysInMonth(1403, 12));
            Assert.Equal(31, Operator.GetNoDaysInMonth(1403, 6));
            Assert.Equal(30, Operator.GetNoDaysInMonth(1403, 7));
        }

        [Fact]
        public void Persian_date_text_turns_into_its_Gregorian_day()
        {
            Assert.Equal(new DateTime(2024, 3, 20), Operator.ConvertPersianDateToGregorian("1403/01/01"));
            Assert.Equal(new DateTime(2024, 3, 19), Operator.ConvertPersianDateToGregorian("1402/12/29"));

            Assert.Equal("Invalid date format", Assert.Throws<Exception>(() => Operator.ConvertPersianDateToGregorian("1403-01-01")).Message);
            Assert.Throws<FormatException>(() => Operator.ConvertPersianDateToGregorian("1403/۰۱/01"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Operator.ConvertPersianDateToGregorian("1403/13/01"));
        }

        [Fact]
        public void Save_with_invalid_rows_returns_their_errors_and_saves_nothing()
        {
            using (var db = new DatabaseEntities())
            {
                var row = db.tTaxInvoiceNumbers.Add(new tTaxInvoiceNumbers { fkTypeId = 1, fkHeaderId = 2 });

                var result = Operator.SaveDatabaseAndGetMessages(db).Result;

                Assert.False(result.Success);
                Assert.Empty(result.Messages);
                var error = Assert.Single(Assert.Single(result.ValidationErrors).ValidationErrors);
                Assert.Equal("TaxId", error.PropertyName);
                Assert.Equal(System.Data.Entity.EntityState.Added, db.Entry(row).State);
            }
        }

        [Fact]
        public void Save_with_nothing_changed_succeeds_without_the_database()
        {
            using (var db = new DatabaseEntities())
            {
                var result = Operator.SaveDatabaseAndGetMessages(db).Result;

                Assert.True(result.Success);
                Assert.Empty(result.Messages);
                Assert.Null(result.ValidationErrors);
            }
        }

        [Fact]
        public void Save_that_cannot_reach_the_database_fails_with_no_message()
        {
            using (var db = new DatabaseEntities())
            {
                // A closed port of this machine: the connection is refused at once.
                db.Database.Connection.ConnectionString = "data source=127.0.0.1,1;initial catalog=Database;user id=test;password=test;Connect Timeout=1";
                db.tTaxInvoiceNumbers.Add(new tTaxInvoiceNumbers { TaxId = "A111", fkTypeId = 1, fkHeaderId = 2 });

                var result = Operator.SaveDatabaseAndGetMessages(db).Result;

                Assert.False(result.Success);
                Assert.Null(result.ValidationErrors);
                // The connection error names no constraint, so there is no description to show.
                Assert.Empty(result.Messages);
            }
        }

        /// <summary>
        /// Grid_ElementExportingToDocument gives a number the Excel format of its column through
        /// CellFormat; the event needs a grid column, a WPF element that Mono cannot create, so the
        /// format is asked of CellFormat itself.
        /// </summary>
        [Theory]
        [InlineData("{0:N0}", false, "#,##0")]
        [InlineData("N2", true, "#,##0.00")]
        [InlineData("{0:P2}", true, "0.00%")]
        [InlineData("P", true, "0%")]
        [InlineData("#,##0.0", true, "#,##0.0")]
        [InlineData(null, true, "0.00")]
        [InlineData(null, false, "0")]
        public void Export_gives_numbers_the_Excel_format_of_their_column(string columnFormat, bool isDouble, string excelFormat)
        {
            var cellFormat = typeof(Export).GetMethod("CellFormat", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal(excelFormat, cellFormat.Invoke(null, new object[] { columnFormat, isDouble }));
        }
    }
}
