/*
 * Builds payment text files from PersonDept rows and checks their bank accounts. CheckBankAccounts
 * validates accounts against a PaymentBanks value and works apart from the writers. Each Make
 * method writes one line per person and sums TotalPayments into a long total. It adds whatever
 * header its format needs, then hands the text, total and row count to SaveFile. SaveFile writes
 * the file and reports the outcome through Alert rather than a return value. GetTejarkBankAccount
 * supplies the company account number that MakeTejarat places in its header.
 */
using System.Data.Entity;
using OMEGA;
using Salary.Models.WorkTime;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Salary.Classes.Salaries
{
    public static class MakePaymentFile
    {
        /// <summary>
        /// A person passes only when the account is non-empty and BankId equals the target bank's
        /// enum value. For TejaratCD the account must also be exactly 10 characters. Every failing
        /// person's FullName is collected, and r becomes false. error is assigned on every call, so
        /// with no failures its name list is empty; callers should go by the return value.
        /// </summary>
        public static bool CheckBankAccounts(IEnumerable<PersonDept> depts, PaymentBanks bank, out string error)
        {
            bool r = true;
            var errorList = new List<string>();
            // TejaratCD is checked against Tejarat accounts, with the extra rule that the account number
            // must be exactly 10 characters.
            var firstBank = bank == PaymentBanks.TejaratCD ? PaymentBanks.Tejarat : bank;

            foreach (var dept in depts)
            {
                if (!string.IsNullOrEmpty(dept.BankAccount) &&
                    dept.BankId != null &&
                    dept.BankId == (int)firstBank &&
                    (bank != PaymentBanks.TejaratCD || dept.BankAccount.Length == 10))
                    continue;

                errorList.Add(dept.FullName);
                r = false;
            }
            error = "شماره حساب افراد زیر نامعتبر است" + Environment.NewLine +
                    string.Join(",", errorList);
            return r;
        }

        public static async Task<(bool isOk, string bankAccountNo)> GetTejarkBankAccount(WorkTimeDatabaseEntities db)
        {
            try
            {
                // Reads the TejaratAccountNo property from the JSON in the Confings column of the
                // current company's row, passing User.CompanyId as @p0.
                var bankAccountNo = await db.Database
                        .SqlQuery<string>("SELECT JSON_VALUE([Confings], '$.TejaratAccountNo') AS name FROM [cfg].[tCompany] where Id = @p0", User.CompanyId)
                        .FirstOrDefaultAsync();
                // A null result (no row) and an empty value are handled alike: an alert is shown
                // and (false, empty) is returned.
                if (string.IsNullOrEmpty(bankAccountNo))
                {
                    Alert.Show("شماره حساب بانک تجارت خالی است");
                    return (false, string.Empty);
                }

                return (true, bankAccountNo);
            }
            catch
            {
                // Any failure of the query is treated as a connection problem, so the caller only
                // sees (false, empty).
                DatabaseOperator.ConnectError();
                return (false, string.Empty);
            }
        }

        public static void MakeDatin(IEnumerable<PersonDept> depts, string filePath)
        {
            long total = 0;
            var sb = new StringBuilder();
            foreach (var item in depts)
            {
                // The sum is kept in a long so that many salaries added together do not overflow
                // an int.
                total += (long)item.TotalPayments;
                // Each row is account, amount and a description made from a fixed prefix plus the
                // person's name; this format has no header line.
                sb.Append($"{item.BankAccount},{item.TotalPayments},حقوق {item.FullName}");
                sb.AppendLine();
            }

            var pc = new PersianCalendar();
            // Builds the current date as Persian year, month and day padded to 4, 2 and 2 digits,
            // e.g. year 1402, month 5, day 9 gives 14020509.
            var date = pc.GetYear(DateTime.Now).ToString("D4") + pc.GetMonth(DateTime.Now).ToString("D2") +
                       pc.GetDayOfMonth(DateTime.Now).ToString("D2");
            var fileName = Path.Combine(filePath, $"Salary{date}.txt");

            SaveFile(fileName, sb.ToString(), total, depts.Count());
        }

        public static void MakeTejarat(IEnumerable<PersonDept> depts, string filePath, string bankAccountNo)
        {
            long total = 0;
            var sb = new StringBuilder();
            PersianCalendar pc = new PersianCalendar();

            foreach (var item in depts)
            {
                total += (long)item.TotalPayments;
                // With no Explain the description is the fixed prefix and the name; otherwise it
                // is Explain, " - " and the name.
                string explain = string.IsNullOrEmpty(item.Explain) ? "حقوق " + item.FullName : item.Explain + " - " + item.FullName;
                // The fourth and fifth fields are the literal text null, and the mobile number
                // comes last.
                sb.Append($"{item.BankAccount},{item.TotalPayments},{explain},null,null,{item.Mobile}");
                sb.AppendLine();
            }

            var date = pc.GetYear(DateTime.Now).ToString("D4") + pc.GetMonth(DateTime.Now).ToString("D2") + pc.GetDayOfMonth(DateTime.Now).ToString("D2");
            var fileName = Path.Combine(filePath, $"{date}.txt");

            // The header goes in only after the loop because it needs the final total. It is two
            // lines: the company account with the date, then the total with the row count.
            sb.Insert(0, $"{bankAccountNo},{date}{Environment.NewLine}{total},{depts.Count()}{Environment.NewLine}");

            SaveFile(fileName, sb.ToString(), total, depts.Count());
        }

        public static void MakeTejaratCD(IEnumerable<PersonDept> depts, string filePath)
        {
            long total = 0;
            var sb = new StringBuilder();

            // Takes DatabaseOperator.Date2Persian's text for today, drops its first two characters
            // and removes every slash, giving the date used on every line.
            string date = DatabaseOperator.Date2Persian(DateTime.Now).Substring(2).Replace("/", "");
            foreach (var item in depts)
            {
                total += (long)item.TotalPayments;
                // Fixed-width row with no separators: the account (10 characters when
                // CheckBankAccounts passed for TejaratCD), the amount zero-padded to 13 digits,
                // then the date.
                sb.Append($"{item.BankAccount}{item.TotalPayments:D13}{date}");
                sb.AppendLine();
            }
            // The header row puts ten zeros where the account would be, followed by the 13-digit
            // total and the date, so it matches the row layout.
            sb.Insert(0, $"0000000000{total:D13}{date}{Environment.NewLine}");

            // The file name is fixed, so a new run in the same folder replaces the previous file.
            var fileName = Path.Combine(filePath, "trans.dat");
            SaveFile(fileName, sb.ToString(), total, depts.Count());
        }

        static void SaveFile(string fileName, string data, long total, int count)
        {
            try
            {
                // The second argument false overwrites any existing file. Encoding.UTF8 here
                // writes a byte-order mark at the start.
                using (var sw = new StreamWriter(fileName, false, Encoding.UTF8))
                {
                    sw.Write(data);
                }
                // Shown only after the write succeeds; total is formatted with group separators.
                Alert.Show("جمع کل واریز:" + total.ToString("N0") + Environment.NewLine +
                    "تعداد ردیف ها:" + count);
            }
            catch
            {
                // Any failure, such as a bad path or a locked file, ends here and is only shown to
                // the user, so the Make methods cannot tell that nothing was written.
                Alert.Show("خطا در ایجاد فایل" + Environment.NewLine +
                    "برای ایجاد مجدد فایل از پنجره پرداخت\u200Cها استفاده کنید");
            }
        }
    }
}
