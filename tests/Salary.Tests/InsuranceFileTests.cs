/*
 * Tests the program's DBF writer, which appends rows to the DSKWOR (workers) and DSKKAR (workshop)
 * dBASE templates kept in the program's resources. The constructor signs in a company whose
 * insurance number is expected in each file's ID field. Template copies a resource to a temporary
 * .dbf. DBF.InsertWorkers or DBF.InsertWork then appends records to it, and Table parses the file
 * back from its dBASE header. That lets tests compare each field's exact bytes. A final test
 * checks that entity validation lets amounts above two billion rials through.
 */
extern alias program;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Salary.Tests
{
    using DBF = program::Salary.Classes.Insurance.DBF;
    using vSubInsurance = program::Salary.vSubInsurance;
    using vSubInsuranceTotal = program::Salary.vSubInsuranceTotal;

    /// <summary>
    /// The social-security list files: InsuranceList writes out the empty DSKWOR / DSKKAR templates
    /// of the program's resources and DBF appends the month's workers and the workshop's totals.
    /// </summary>
    public class InsuranceFileTests
    {
        /// <summary>
        /// Signs in the company whose insurance number heads both files; for each test, as other
        /// tests sign in companies of their own.
        /// </summary>
        public InsuranceFileTests()
        {
            // Set in the constructor, which xUnit runs before every test, so a company left by
            // tests in other classes never leaks in.
            program::Salary.Classes.User.CurrentCompany = new program::Salary.tCompany { Insurance_No = "1234567890" };
        }

        /// <summary>Writes the template out as BtnGetFiles_Click does (Properties.Resources.NAME).</summary>
        private static string Template(string name)
        {
            // A resource stored as a file comes back from GetObject as a byte array, which is
            // written out unchanged.
            var resources = new ResourceManager("Salary.Properties.Resources", typeof(DBF).Assembly);
            // GetTempFileName gives a unique name; swapping the extension gives a separate .dbf
            // path, and the template is written there.
            var path = Path.ChangeExtension(Path.GetTempFileName(), "dbf");
            File.WriteAllBytes(path, (byte[])resources.GetObject(name));
            return path;
        }

        /// <summary>
        /// Every field is fixed except the name and national number. The asserted values trace from
        /// these: birth 1990-06-15 is expected as "13690325", entrance 2024-05-05 as "14030216",
        /// and Benefit 26,000,000.4 as "    26000000".
        /// </summary>
        private static vSubInsurance Worker(string name, string nationalNo) => new vSubInsurance
        {
            FullName = name + " رضا", Year = 1403, Month = 2, InsuranceId = "0012345678", Name = name, Family = "رضا", FatherName = "عباس",
            NationalNo = nationalNo, DateOfBirth = new DateTime(1990, 6, 15), EntranceDate = new DateTime(2024, 5, 5),
            ExitDate = null, WorkDays = 31, DailyWage = 4_000_000, MonthWage = 124_000_000, Benefit = 26_000_000.4m,
            Mashmool = 150_000_000, Total = 180_000_000, EmployeeInsurance = 10_500_000, Sex = "مرد", JobId = "12345", Spouse = 5_000_000
        };

        /// <summary>A dBASE table read back: its header and each record's fields by name.</summary>
        private class Table
        {
            public byte Version;
            public int Count, HeaderLength, RecordLength;
            public List<(string Name, int Length)> Fields = new List<(string, int)>();
            public List<Dictionary<string, byte[]>> Records = new List<Dictionary<string, byte[]>>();
            public byte Last;

            public Table(string path)
            {
                var b = File.ReadAllBytes(path);
                Version = b[0];
                // Reads the standard dBASE header: record count as Int32 at offset 4, header
                // length and record length as UInt16 at offsets 8 and 10.
                Count = BitConverter.ToInt32(b, 4);
                HeaderLength = BitConverter.ToUInt16(b, 8);
                RecordLength = BitConverter.ToUInt16(b, 10);
                // Field descriptors are 32 bytes each, starting at offset 32 and ending at the
                // 0x0D terminator; the name takes 11 NUL-padded bytes and the length sits at
                // offset 16.
                for (int i = 32; b[i] != 0x0D; i += 32)
                    Fields.Add((Encoding.ASCII.GetString(b, i, 11).TrimEnd('\0'), b[i + 16]));
                for (int r = 0; r < Count; r++)
                {
                    // The + 1 skips each record's deletion flag byte, which comes before its
                    // fields.
                    int p = HeaderLength + r * RecordLength + 1;
                    var record = new Dictionary<string, byte[]>();
                    foreach (var f in Fields)
                    {
                        record[f.Name] = b.Skip(p).Take(f.Length).ToArray();
                        p += f.Length;
                    }
                    Records.Add(record);
                }
                // The file must hold exactly the header, the records and one closing byte: a
                // header of 1,000 bytes and two 500-byte records give 2,001 bytes.
                Assert.Equal(HeaderLength + Count * RecordLength + 1, b.Length);
                // The closing byte is kept so tests can check the end-of-file marker.
                Last = b[b.Length - 1];
            }

            /// <summary>
            /// Decodes as ASCII, which suits the numeric and ID fields; Persian fields are compared
            /// as raw bytes instead.
            /// </summary>
            public string Text(int record, string field) => Encoding.ASCII.GetString(Records[record][field]);
        }

        /// <summary>
        /// Right-pads with spaces to the field width; the width must be at least the byte count, or
        /// Enumerable.Repeat throws on the negative count.
        /// </summary>
        private static byte[] Padded(int length, params byte[] bytes) => bytes.Concat(Enumerable.Repeat((byte)' ', length - bytes.Length)).ToArray();

        [Fact]
        public async Task Workers_file_gets_one_record_per_worker()
        {
            var path = Template("DSKWOR");

            // On success InsertWorkers returns (true, "").
            var result = await DBF.InsertWorkers(path, new List<vSubInsurance> { Worker("علی", "0012345679"), Worker("مهدی", "0012345680") });

            Assert.Equal((true, ""), result);
            var table = new Table(path);
            Assert.Equal(0x03, table.Version);
            Assert.Equal(2, table.Count);
            // The record length is one deletion flag byte plus the width of every field.
            Assert.Equal(1 + table.Fields.Sum(f => f.Length), table.RecordLength);
            Assert.Equal(0x1A, table.Last);
            Assert.Equal("1234567890", table.Text(0, "DSW_ID"));
            Assert.Equal(" 3", table.Text(0, "DSW_YY"));
            Assert.Equal("01          ", table.Text(0, "DSW_LISTNO"));
            // Names are compared as raw Iran System bytes padded to the 100-byte field.
            Assert.Equal(Padded(100, 0xFC, 0xF3, 0xE4), table.Records[0]["DSW_FNAME"]);
            Assert.Equal(Padded(100, 0xFD, 0xA2, 0xFA, 0xF5), table.Records[1]["DSW_FNAME"]);
            Assert.Equal("0012345680", table.Text(1, "PER_NATCOD"));
            Assert.Equal("13690325", table.Text(0, "DSW_BDATE"));
            Assert.Equal("14030216", table.Text(0, "DSW_SDATE"));
            // A null exit date becomes eight spaces.
            Assert.Equal("        ", table.Text(0, "DSW_EDATE"));
            Assert.Equal("31", table.Text(0, "DSW_DD"));
            // The fraction of Benefit is dropped and the whole rials are right-aligned in 12
            // characters.
            Assert.Equal("    26000000", table.Text(0, "DSW_MAZ"));
            Assert.Equal("     5000000", table.Text(0, "DSW_SPOUSE"));
        }

        [Fact]
        public async Task Workshop_file_gets_the_agreement_totals()
        {
            var path = Template("DSKKAR");

            var result = await DBF.InsertWork(path, new vSubInsuranceTotal
            {
                Year = 1403, Month = 12, NoRecords = 2, TotalDays = 62, TotalMashmool = 300_000_000, TotalEmployerInsurance = 60_000_000,
                TotalUnemploymentInsurance = null, CompanyName = "عباس", Desctiption = "پیمان", AgreementRow = "2"
            });

            Assert.True(result);
            var table = new Table(path);
            Assert.Equal(1, table.Count);
            Assert.Equal("1234567890", table.Text(0, "DSK_ID"));
            Assert.Equal(Padded(100, 0xA7, 0x91, 0x93, 0xE4), table.Records[0]["DSK_NAME"]);
            Assert.Equal("12", table.Text(0, "DSK_MM"));
            // Numbers are right-aligned and AgreementRow is left-aligned: NoRecords 2 gives "
            // 2" in a 5-wide field, and "2" gives "2  " in a 3-wide one.
            Assert.Equal("    2", table.Text(0, "DSK_NUM"));
            Assert.Equal("   300000000", table.Text(0, "DSK_TMASH"));
            Assert.Equal("    60000000", table.Text(0, "DSK_TKOSO"));
            Assert.Equal("           0", table.Text(0, "DSK_BIC"));
            Assert.Equal("2  ", table.Text(0, "MON_PYM"));
        }

        /// <summary>
        /// Iran System: each letter in the form its neighbours give it, stored right to left with
        /// numbers left to right.
        /// </summary>
        [Theory]
        [InlineData("بعد", "A2 E3 93")]             // ع medial, د final
        [InlineData("رضا", "91 AE A4")]             // ر does not join the next letter
        [InlineData("سلام", "F4 F2 A8")]            // lam-alef is one glyph
        [InlineData("می\u200Cشود", "A2 F8 AA FC F5")] // the non-joiner parts the letters
        [InlineData("پلاک 12", "31 32 20 ED F2 95")] // the number keeps its order
        [InlineData("كريم", "F4 FE A4 EE")]          // Arabic kaf and yeh are the Persian ones
        public async Task Persian_text_is_written_in_Iran_System(string text, string expected)
        {
            // Each case writes a fresh template, so it reads back the only record.
            var path = Template("DSKKAR");

            var result = await DBF.InsertWork(path, new vSubInsuranceTotal { Year = 1403, Month = 1, CompanyAddress = text });

            Assert.True(result);
            // The hex bytes are parsed one by one: "A2 E3 93" gives 0xA2, 0xE3, 0x93.
            var bytes = expected.Split(' ').Select(x => Convert.ToByte(x, 16)).ToArray();
            Assert.Equal(Padded(100, bytes), new Table(path).Records[0]["DSK_ADRS"]);
        }

        [Fact]
        public async Task A_value_longer_than_its_field_writes_nothing()
        {
            var path = Template("DSKWOR");
            await DBF.InsertWorkers(path, new List<vSubInsurance> { Worker("علی", "0012345679") });
            var before = File.ReadAllBytes(path);

            // The first worker is valid; the second worker's national number has 11 digits, one
            // more than the 10 in "0012345680". The whole batch must be refused, so the file stays
            // byte for byte as it was and the error names the field.
            var (ok, error) = await DBF.InsertWorkers(path, new List<vSubInsurance> { Worker("رضا", "0012345680"), Worker("علی", "00123456801") });

            Assert.False(ok);
            Assert.Contains("PER_NATCOD", error);
            Assert.Equal(before, File.ReadAllBytes(path));
            Assert.Equal(1, new Table(path).Count);

            var work = Template("DSKKAR");
            // 123456 has six digits, one more than the 5-wide DSK_NUM field above, so nothing is
            // written.
            Assert.False(await DBF.InsertWork(work, new vSubInsuranceTotal { Year = 1403, Month = 1, NoRecords = 123456 }));
            Assert.Equal(0, new Table(work).Count);
            // A missing file gives false rather than an exception.
            Assert.False(await DBF.InsertWork(work + ".missing", new vSubInsuranceTotal()));
        }

        /// <summary>
        /// Saving the month's list (AddInsurance) validates each row through the annotation
        /// classes that the program registers at start; rial amounts pass two billion.
        /// </summary>
        [Fact]
        public void Rows_of_more_than_two_billion_rials_pass_validation()
        {
            // Registered here because the program's startup, which does this, does not run in
            // tests.
            program::Salary.Classes.DatabaseOperator.AddDataAnnonationClass(typeof(tInsurance), typeof(InsuranceDataAnnonation));
            program::Salary.Classes.DatabaseOperator.AddDataAnnonationClass(typeof(tSubInsurance), typeof(tSubInsuranceDataAnnonation));
            using (var db = new WorkTimeDatabaseEntities())
            {
                // Each amount is above Int32.MaxValue (2,147,483,647), so a check bounded by int
                // would flag all three.
                var row = new tInsurance { WorkDays = 31, Benefit = 2_500_000_000, Mashmool = 3_000_000_000, Total = 3_200_000_000 };
                row.tSubInsurance.Add(new tSubInsurance { AgreementId = 1, WorkDays = 31, Benefit = 2_500_000_000, Mashmool = 3_000_000_000, Total = 3_200_000_000 });
                db.tInsurance.Add(row);

                // GetValidationErrors validates the added entities without saving; this collects
                // the property name of every error across all entries.
                var errors = db.GetValidationErrors().SelectMany(x => x.ValidationErrors).Select(x => x.PropertyName);

                Assert.DoesNotContain("Benefit", errors);
                Assert.DoesNotContain("Mashmool", errors);
                Assert.DoesNotContain("Total", errors);
            }
        }
    }
}
