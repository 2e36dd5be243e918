extern alias program;
using Salary.Classes.Validators;
using System;
using System.Globalization;
using System.Linq;
using Xunit;
using DateOperator = program::Salary.Classes.DateOperator;
using SelectDates = program::Salary.Classes.SelectDates;

namespace Salary.Tests
{
    /// <summary>
    /// The VAT lists (SellVAT, BuyVAT): the TTMS rows checked before they are written to the tax
    /// office's Access file, and the quarters of the Persian year their range buttons pick.
    /// The rows are built by AddTTMSRow, a private method of each window, which cannot run under
    /// Mono (no WPF); the tests fill a row as it does and validate it as it does. The Access file
    /// itself (AccessDatabase, OLE DB) works only on Windows.
    /// </summary>
    public class VatListTests
    {
        // Models.TTMS is internal; the test reaches it by name.
        private static readonly Type TTMS = typeof(DataValidator).Assembly.GetType("Salary.Models.TTMS", true);

        /// <summary>
        /// A sale to a natural person, as SellVAT's AddTTMSRow fills it, with the given changes.
        /// </summary>
        private static object Row(params (string Name, object Value)[] changes)
        {
            var row = Activator.CreateInstance(TTMS);
            var values = new (string, object)[]
            {
                ("Sarjam", 0), ("IsHagholAmalKari", 0), ("BargashtType", 0), ("KalaKhadamatName", "کارتریج"),
                ("Price", "25000000"), ("MaliatArzeshAfzoodeh", "2500000"), ("AvarezArzeshAfzoodeh", "0"),
                ("SayerAvarez", "0"), ("TakhfifPrice", "100000"), ("MaliatMaksoore", "0"),
                ("HCKharidarTypeCode", 1), ("KharidarName", "علی"), ("KharidarLastNameSherkatName", "رضایی"),
                ("KharidarPostCode", "1234567890"), ("KharidarPerCityCode", "021"), ("KharidarTell", "88776655"),
                ("KharidarAddress", "تهران"), ("KharidarEconomicNO", "411111111111"), ("KharidarNationalCode", "0012345678"),
                ("StateCode", 8), ("CityCode", 1),
            };
            foreach (var (name, value) in values.Concat(changes))
                TTMS.GetProperty(name).SetValue(row, value);
            return row;
        }

        /// <summary>The properties a refused row is reported for.</summary>
        private static string[] Refused(object row)
        {
            Assert.False(DataValidator.Validate(row, out var results));
            return results.SelectMany(r => r.MemberNames).ToArray();
        }

        [Fact]
        public void Complete_row_passes()
        {
            Assert.True(DataValidator.Validate(Row(), out var results));
            Assert.Empty(results);
        }

        [Fact]
        public void Missing_amount_or_non_number_is_refused_and_every_error_is_reported()
        {
            // Amounts written with group separators are not numbers for the TTMS file.
            Assert.Equal(new[] { "Price", "MaliatArzeshAfzoodeh" },
                Refused(Row(("Price", null), ("MaliatArzeshAfzoodeh", "2,500,000"))));
            // An optional number may stay empty.
            Assert.True(DataValidator.Validate(Row(("KharidarPostCode", ""), ("KharidarTell", null)), out _));
        }

        [Fact]
        public void Buyer_fields_are_required_only_as_their_checked_property_says()
        {
            // A row of a named buyer (Sarjam 0) needs the goods, the name and the place codes.
            Assert.Equal(new[] { "KalaKhadamatName", "KharidarLastNameSherkatName", "StateCode", "CityCode" },
                Refused(Row(("KalaKhadamatName", null), ("KharidarLastNameSherkatName", ""), ("StateCode", null), ("CityCode", null))));
            // The summed row of unnamed buyers (BuyVAT's customer 1, Sarjam 1) has none of them.
            Assert.True(DataValidator.Validate(Row(("Sarjam", 1), ("HCKharidarTypeCode", 2), ("KalaKhadamatName", null),
                ("KharidarName", null), ("KharidarLastNameSherkatName", null), ("StateCode", null), ("CityCode", null)), out _));

            // A natural person (type 1) needs a first name; a legal person (type 2) does not.
            Assert.Equal(new[] { "KharidarName" }, Refused(Row(("KharidarName", null))));
            Assert.True(DataValidator.Validate(Row(("HCKharidarTypeCode", 2), ("KharidarName", null)), out _));
        }

        [Theory]
        [InlineData(SelectDates.FirstQuarter, 0, 1, 3)]
        [InlineData(SelectDates.SecondQuarter, 0, 4, 3)]
        [InlineData(SelectDates.ThirdQuarter, 0, 7, 3)]
        [InlineData(SelectDates.ForthQuarter, 0, 10, 3)]
        [InlineData(SelectDates.FullYear, 0, 1, 12)]
        [InlineData(SelectDates.LastQuarterOfLastYear, -1, 10, 3)]
        public void Range_covers_whole_Persian_months_of_this_or_last_year(SelectDates select, int yearOffset, int firstMonth, int months)
        {
            var pc = new PersianCalendar();
            var (from, to) = DateOperator.GetDate(select);

            Assert.Equal(pc.GetYear(DateTime.Now) + yearOffset, pc.GetYear(from));
            Assert.Equal(firstMonth, pc.GetMonth(from));
            Assert.Equal(1, pc.GetDayOfMonth(from));
            Assert.Equal(TimeSpan.Zero, from.TimeOfDay);
            // The range ends at the last second of its last month (Esfand's 29 or 30 days
            // included): the next second opens the month after it.
            var next = to.AddSeconds(1);
            Assert.Equal((firstMonth + months - 1) % 12 + 1, pc.GetMonth(next));
            Assert.Equal(1, pc.GetDayOfMonth(next));
            Assert.Equal(TimeSpan.Zero, next.TimeOfDay);
        }

        [Fact]
        public void Dates_are_equal_to_the_second()
        {
            var date = new DateTime(2024, 3, 19, 10, 30, 15);
            // A picker's parts of a second do not count as a change of the range...
            Assert.True(DateOperator.IsEqual(date, date.AddMilliseconds(400)));
            Assert.False(DateOperator.IsEqual(date, date.AddSeconds(1)));
            // ...but the lists' widening of a day to 00:00:00 does.
            Assert.False(DateOperator.IsEqual(date, date.Date));
        }
    }
}
