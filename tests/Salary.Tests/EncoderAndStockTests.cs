extern alias program;
using System;
using System.Globalization;
using System.Reflection;
using Xunit;
using Base32 = program::Salary.Classes.BaseConvertors.Base32;
using Base58 = program::Salary.Classes.BaseConvertors.Base58;
using ComponentTypes = program::Salary.ViewModels.SerialEncoder.ComponentTypes;

namespace Salary.Tests
{
    /// <summary>
    /// The serial encoder's date serials, the base-N converters and the stock pages' Persian text.
    /// The stock converters and ListJoinConverter implement WPF's IValueConverter, whose assembly
    /// (PresentationFramework) Mono lacks, so they cannot load here. Serials.Make reserves its
    /// numbers as GeneratedSerials rows and checks them against the company's components: all of
    /// it needs the database.
    /// </summary>
    public class EncoderAndStockTests
    {
        private static readonly Assembly Program = typeof(Base32).Assembly;

        // The view model and Sepidar are internal; the tests reach them by name.
        private static readonly Type ViewModel = Program.GetType("Salary.ViewModels.SerialEncoder.SerialEncoderViewModel", true);

        private static DateTime Persian(int year, int month, int day) => new DateTime(year, month, day, new PersianCalendar());

        [Theory]
        [InlineData(1399, 12, 29, 45, ComponentTypes.Case, "912972945")]
        [InlineData(1400, 1, 1, 1, ComponentTypes.Case, "70001111")]
        [InlineData(1399, 12, 29, 45, ComponentTypes.Pump, "812972945")]
        [InlineData(1403, 11, 9, 120, ComponentTypes.Pump, "6103419120")]
        [InlineData(1398, 5, 20, 7, ComponentTypes.Head, "0281507")]
        public void Leading_digit_follows_the_type_and_the_year(int year, int month, int day, int no, ComponentTypes type, string serial)
        {
            var vm = Activator.CreateInstance(ViewModel);
            Assert.Equal(serial, ViewModel.GetMethod("Encoding").Invoke(vm, new object[] { Persian(year, month, day), no, type }));
        }

        [Fact]
        public void Base32_and_Base58_encode_a_number_and_decode_it_back()
        {
            var kilo = BitConverter.GetBytes(1024);
            Assert.Equal("BAA", new Base32().Encode(kilo));
            Assert.Equal("21", new Base58().Encode(new byte[] { 58 }));
            Assert.Equal(new byte[] { 0, 4 }, new Base32().Decode("BAA"));
        }

        [Fact]
        public void Top_byte_of_0x80_or_more_round_trips()
        {
            var data = new byte[] { 0x34, 0x12, 0xF0 };
            Assert.Equal(data, new Base32().Decode(new Base32().Encode(data)));
            Assert.Equal(data, new Base58().Decode(new Base58().Encode(data)));
        }

        [Fact]
        public void Arabic_yeh_and_kaf_become_Persian()
        {
            var replace = Program.GetType("Salary.Classes.Database.Sepidar", true).GetMethod("ReplacePersianCharacters");
            Assert.Equal("کیس یدک", replace.Invoke(null, new object[] { "كيس يدك" }));
        }
    }
}
