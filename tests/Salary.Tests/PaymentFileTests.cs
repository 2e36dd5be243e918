/*
 * Runs the program's payment-file writers over two sample people into an empty temporary folder
 * and compares the written lines and the file name with the expected layout. It also checks that
 * CheckBankAccounts accepts the sample accounts and rejects a bad one by naming that person. xUnit
 * makes a new instance of the class for each test, so the constructor and Dispose give each test
 * its own folder. Make relies on that to find exactly one file.
 */
extern alias program;
using System;
using System.IO;
using System.Linq;
using Xunit;
using Banks = program::Salary.Classes.Salaries.PaymentBanks;
using MakePaymentFile = program::Salary.Classes.Salaries.MakePaymentFile;
using PersonDept = program::Salary.Models.WorkTime.PersonDept;

namespace Salary.Tests
{
    /// <summary>
    /// The bank payment files of the salary payment (Datin, Tejarat, Tejarat's disk format) and the
    /// account check run before any of them is written.
    /// </summary>
    public class PaymentFileTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix keeps every instance's folder distinct, so a folder left over from
        /// another run is never reused.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PaymentFileTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The default bank is Tejarat, so people made without a bank pass the Tejarat checks. The
        /// fixed mobile number shows up as the last column of each Tejarat row.
        /// </summary>
        private static PersonDept Person(string name, string account, long amount, Banks? bank = Banks.Tejarat, string explain = null) => new PersonDept
        {
            FullName = name, BankAccount = account, TotalPayments = amount, BankId = (int?)bank, Mobile = "09120000000", Explain = explain
        };

        /// <summary>
        /// The amounts add up to 1,500,000 + 250,000 = 1,750,000 over 2 rows, the totals that the
        /// Tejarat and disk-format headers are expected to carry.
        /// </summary>
        private static readonly PersonDept[] People =
        {
            Person("علی رضایی", "1234567890", 1500000),
            Person("مریم احمدی", "0987654321", 250000, explain: "عیدی"),
        };

        public PaymentFileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// SaveFile writes the file and then shows the total in a message box, which fails
        /// under Mono (no WPF); the file is already written by then, so the failure is recorded
        /// and the file is read.
        /// </summary>
        private string[] Make(Action make)
        {
            Record.Exception(make);
            // Assert.Single fails if the writer made no file or more than one, which the per-test
            // folder makes detectable.
            return File.ReadAllLines(Assert.Single(Directory.GetFiles(folder)));
        }

        [Fact]
        public void Datin_file_has_one_account_amount_and_description_row_per_person()
        {
            var lines = Make(() => MakePaymentFile.MakeDatin(People, folder));

            // A Datin file name is "Salary" followed by eight digits and ".txt".
            Assert.Matches(@"Salary[0-9]{8}\.txt$", Directory.GetFiles(folder).Single());
            Assert.Equal(new[] { "1234567890,1500000,حقوق علی رضایی", "0987654321,250000,حقوق مریم احمدی" }, lines);
        }

        [Fact]
        public void Tejarat_file_starts_with_the_company_account_and_the_totals()
        {
            var lines = Make(() => MakePaymentFile.MakeTejarat(People, folder, "7777777777"));

            // The date is read back from the header instead of being computed here, so the test
            // does not depend on its format; the file name must end with the same text.
            var date = lines[0].Split(',')[1];
            Assert.EndsWith(date + ".txt", Directory.GetFiles(folder).Single());
            // The header is followed by the total and the row count (1,750,000 and 2). A row with
            // Explain uses "Explain - name" as its description; a row without it gets the same
            // description as in the Datin file.
            Assert.Equal(new[]
            {
                "7777777777," + date,
                "1750000,2",
                "1234567890,1500000,حقوق علی رضایی,null,null,09120000000",
                "0987654321,250000,عیدی - مریم احمدی,null,null,09120000000",
            }, lines);
        }

        [Fact]
        public void TejaratCD_file_is_fixed_width_with_a_zero_account_header()
        {
            // Computed before the writer runs: the Persian date without its first two characters
            // and without slashes.
            var date = program::Salary.Classes.DatabaseOperator.Date2Persian(DateTime.Now).Substring(2).Replace("/", "");

            var lines = Make(() => MakePaymentFile.MakeTejaratCD(People, folder));

            Assert.EndsWith("trans.dat", Directory.GetFiles(folder).Single());
            // Each row is a 10-character account, a 13-digit zero-padded amount and the date. The
            // header puts ten zeros in the account field and the total in the amount field.
            Assert.Equal(new[]
            {
                "0000000000" + "0000001750000" + date,
                "1234567890" + "0000001500000" + date,
                "0987654321" + "0000000250000" + date,
            }, lines);
        }

        [Theory]
        [InlineData(Banks.Tejarat)]
        [InlineData(Banks.TejaratCD)]
        public void Tejarat_accounts_pass_for_both_formats(Banks bank)
        {
            // The error text is discarded; in both formats an account passes with bank id Tejarat.
            Assert.True(MakePaymentFile.CheckBankAccounts(People, bank, out _));
        }

        [Theory]
        [InlineData(Banks.Tejarat, "1234567890", Banks.Mellat)]
        [InlineData(Banks.Tejarat, "1234567890", null)]
        [InlineData(Banks.Tejarat, "", Banks.Tejarat)]
        [InlineData(Banks.TejaratCD, "123456789", Banks.Tejarat)]
        [InlineData(Banks.TejaratCD, "1234567890", Banks.TejaratCD)]
        public void A_bad_account_is_rejected_by_name(Banks bank, string account, Banks? bankId)
        {
            // Only the second person is bad, so the error must name just that person. The rows
            // give a different bank, no bank, an empty account, a nine-digit account in the disk
            // format, and bank id TejaratCD instead of Tejarat.
            var people = new[] { People[0], Person("مریم احمدی", account, 1000, bankId) };

            Assert.False(MakePaymentFile.CheckBankAccounts(people, bank, out string error));
            Assert.EndsWith(Environment.NewLine + "مریم احمدی", error);
        }
    }
}
