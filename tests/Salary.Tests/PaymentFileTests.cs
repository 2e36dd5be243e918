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
        // PaymentBanks values, as ints so that no test's signature loads the program (see Program).
        private const int Tejarat = 3, TejaratCD = 0, Mellat = 5;

        [Serializable]
        internal struct Row
        {
            public string Name, Account, Explain;
            public long Amount;
            public int? BankId;

            public Row(string name, string account, long amount, int? bankId = Tejarat, string explain = null)
            {
                Name = name; Account = account; Amount = amount; BankId = bankId; Explain = explain;
            }
        }

        /// <summary>
        /// Runs the program's code in an AppDomain of its own: Entity Framework reads the models of
        /// every loaded assembly (res://*), and the program embeds the same models as Salary.Logic,
        /// so loading it beside the model tests makes each model type stand twice. It is internal, so
        /// that test discovery, which reads public types, does not load the program either.
        /// </summary>
        internal class Program : MarshalByRefObject
        {
            private static PersonDept[] Depts(Row[] rows) => rows.Select(r => new PersonDept
            {
                FullName = r.Name, BankAccount = r.Account, TotalPayments = r.Amount, BankId = r.BankId, Mobile = "09120000000", Explain = r.Explain
            }).ToArray();

            /// <summary>
            /// SaveFile writes the file and then shows the total in a message box, which fails
            /// under Mono (no WPF); the file is already written by then, so the failure is recorded
            /// and the file is read.
            /// </summary>
            public string[] Make(string format, Row[] rows, string folder)
            {
                Record.Exception(() =>
                {
                    if (format == "Datin")
                        MakePaymentFile.MakeDatin(Depts(rows), folder);
                    else if (format == "Tejarat")
                        MakePaymentFile.MakeTejarat(Depts(rows), folder, "7777777777");
                    else
                        MakePaymentFile.MakeTejaratCD(Depts(rows), folder);
                });
                return File.ReadAllLines(Assert.Single(Directory.GetFiles(folder)));
            }

            public bool Check(Row[] rows, int bank, out string error) => MakePaymentFile.CheckBankAccounts(Depts(rows), (Banks)bank, out error);

            public string TejaratCDDate() => program::Salary.Classes.DatabaseOperator.Date2Persian(DateTime.Now).Substring(2).Replace("/", "");
        }

        private readonly string folder = Path.Combine(Path.GetTempPath(), "PaymentFileTests-" + Guid.NewGuid().ToString("N"));
        private readonly AppDomain domain = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
        private readonly Program program;

        private static readonly Row[] Rows =
        {
            new Row("علی رضایی", "1234567890", 1500000),
            new Row("مریم احمدی", "0987654321", 250000, explain: "عیدی"),
        };

        public PaymentFileTests()
        {
            Directory.CreateDirectory(folder);
            program = (Program)domain.CreateInstanceAndUnwrap(typeof(Program).Assembly.FullName, typeof(Program).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(domain);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Datin_file_has_one_account_amount_and_description_row_per_person()
        {
            var lines = program.Make("Datin", Rows, folder);

            Assert.Matches(@"Salary[0-9]{8}\.txt$", Directory.GetFiles(folder).Single());
            Assert.Equal(new[] { "1234567890,1500000,حقوق علی رضایی", "0987654321,250000,حقوق مریم احمدی" }, lines);
        }

        [Fact]
        public void Tejarat_file_starts_with_the_company_account_and_the_totals()
        {
            var lines = program.Make("Tejarat", Rows, folder);

            var date = lines[0].Split(',')[1];
            Assert.EndsWith(date + ".txt", Directory.GetFiles(folder).Single());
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
            var date = program.TejaratCDDate();

            var lines = program.Make("TejaratCD", Rows, folder);

            Assert.EndsWith("trans.dat", Directory.GetFiles(folder).Single());
            Assert.Equal(new[]
            {
                "0000000000" + "0000001750000" + date,
                "1234567890" + "0000001500000" + date,
                "0987654321" + "0000000250000" + date,
            }, lines);
        }

        [Theory]
        [InlineData(Tejarat)]
        [InlineData(TejaratCD)]
        public void Tejarat_accounts_pass_for_both_formats(int bank)
        {
            Assert.True(program.Check(Rows, bank, out _));
        }

        [Theory]
        [InlineData(Tejarat, "1234567890", Mellat)]
        [InlineData(Tejarat, "1234567890", null)]
        [InlineData(Tejarat, "", Tejarat)]
        [InlineData(TejaratCD, "123456789", Tejarat)]
        [InlineData(TejaratCD, "1234567890", TejaratCD)]
        public void A_bad_account_is_rejected_by_name(int bank, string account, int? bankId)
        {
            var rows = new[] { Rows[0], new Row("مریم احمدی", account, 1000, bankId) };

            Assert.False(program.Check(rows, bank, out string error));
            Assert.EndsWith(Environment.NewLine + "مریم احمدی", error);
        }
    }
}
