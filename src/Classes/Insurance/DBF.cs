using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Salary.Classes.Insurance
{
    /// <summary>
    /// Fills the social-security (Tamin Ejtemaei) list files: the workers file (DSKWOR) and the
    /// workshop file (DSKKAR). Both are dBASE III tables; the caller writes out the empty template
    /// (Properties.Resources.DSKWOR / DSKKAR) and these methods append the records to it. The field
    /// layout is read from the template's header, so every field is written with the type and width
    /// the template gives it. Text goes in the Iran System code page, the code page of the
    /// social-security list software.
    /// </summary>
    public static class DBF
    {
        /// <summary>
        /// The list number of the month's list. A workshop sends one list a month, number 01.
        /// </summary>
        private const string ListNumber = "01";

        /// <summary>
        /// The premium rate of the workshop list, in percent: the employer's 20 plus the
        /// unemployment insurance's 3.
        /// </summary>
        private const int InsuranceRate = 23;

        /// <summary>
        /// Appends one record per worker. On failure the message says which field of which person
        /// did not fit; no record is written then.
        /// </summary>
        public static async Task<(bool, string)> InsertWorkers(string path, List<vSubInsurance> workers)
        {
            try
            {
                var workshopId = User.CurrentCompany.Insurance_No;
                var records = workers.Select(x => new Record(x.FullName)
                {
                    ["DSW_ID"] = workshopId,
                    ["DSW_YY"] = x.Year % 100,
                    ["DSW_MM"] = x.Month,
                    ["DSW_LISTNO"] = ListNumber,
                    ["DSW_ID1"] = x.InsuranceId,
                    ["DSW_FNAME"] = x.Name,
                    ["DSW_LNAME"] = x.Family,
                    ["DSW_DNAME"] = x.FatherName,
                    ["DSW_IDNO"] = x.IdNo,
                    ["DSW_IDPLC"] = x.PlaceOfBirth,
                    ["DSW_BDATE"] = PersianDate(x.DateOfBirth),
                    ["DSW_SEX"] = x.Sex,
                    ["DSW_NAT"] = "ایرانی",
                    ["DSW_OCP"] = x.InsuranceJob,
                    ["DSW_SDATE"] = PersianDate(x.EntranceDate),
                    ["DSW_EDATE"] = PersianDate(x.ExitDate),
                    ["DSW_DD"] = x.WorkDays,
                    ["DSW_ROOZ"] = x.DailyWage,
                    ["DSW_MAH"] = x.MonthWage,
                    ["DSW_MAZ"] = x.Benefit,
                    ["DSW_MASH"] = x.Mashmool,
                    ["DSW_TOTL"] = x.Total,
                    ["DSW_BIME"] = x.EmployeeInsurance,
                    ["DSW_PRATE"] = 0,
                    ["DSW_JOB"] = x.JobId,
                    ["PER_NATCOD"] = x.NationalNo,
                    ["DSW_INC"] = x.Sanavat,
                    ["DSW_SPOUSE"] = x.Spouse
                }).ToList();

                await Append(path, records);
                return (true, string.Empty);
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        /// <summary>
        /// Appends the workshop's record with the totals of the agreement's list. False when the
        /// file cannot be written or a value does not fit its field.
        /// </summary>
        public static async Task<bool> InsertWork(string path, vSubInsuranceTotal work)
        {
            try
            {
                var record = new Record(work.Desctiption)
                {
                    ["DSK_ID"] = User.CurrentCompany.Insurance_No,
                    ["DSK_NAME"] = work.CompanyName,
                    ["DSK_FARM"] = work.PrincipalName,
                    ["DSK_ADRS"] = work.CompanyAddress,
                    ["DSK_KIND"] = 0,
                    ["DSK_YY"] = work.Year % 100,
                    ["DSK_MM"] = work.Month,
                    ["DSK_LISTNO"] = ListNumber,
                    ["DSK_DISC"] = work.Desctiption,
                    ["DSK_NUM"] = work.NoRecords,
                    ["DSK_TDD"] = work.TotalDays,
                    ["DSK_TROOZ"] = work.TotalDailyWage,
                    ["DSK_TMAH"] = work.TotalMonthWage,
                    ["DSK_TMAZ"] = work.TotalBenefit,
                    ["DSK_TMASH"] = work.TotalMashmool,
                    ["DSK_TTOTL"] = work.TotalTotal,
                    ["DSK_TBIME"] = work.TotalEmployeeInsurance,
                    ["DSK_TKOSO"] = work.TotalEmployerInsurance,
                    ["DSK_BIC"] = work.TotalUnemploymentInsurance,
                    ["DSK_RATE"] = InsuranceRate,
                    ["DSK_PRATE"] = 0,
                    ["DSK_BIMH"] = work.TotalInsurance,
                    ["MON_PYM"] = work.AgreementRow,
                    ["DSK_INC"] = work.TotalSanavat,
                    ["DSK_SPOUSE"] = work.TotalSpouse
                };

                await Append(path, new List<Record> { record });
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The values of one record by field name, and whose record it is (for messages).</summary>
        private class Record : Dictionary<string, object>
        {
            public Record(string owner)
            {
                Owner = owner;
            }

            public string Owner { get; }
        }

        private class Field
        {
            public string Name;
            public char Type;
            public int Length;
            public int Decimals;
        }

        /// <summary>
        /// Appends the records after the table's last record, then updates the header's record
        /// count and date. Every record is built before anything is written, so a value that does
        /// not fit leaves the file as it was. A text field without a value is left blank and a number
        /// without one is 0; a value for a field the template lacks is not written.
        /// </summary>
        private static async Task Append(string path, List<Record> records)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 4096, true))
            {
                var header = new byte[32];
                await ReadExactly(stream, header);
                int count = BitConverter.ToInt32(header, 4);
                int headerLength = BitConverter.ToUInt16(header, 8);
                int recordLength = BitConverter.ToUInt16(header, 10);

                var descriptors = new byte[headerLength - 32];
                await ReadExactly(stream, descriptors);
                var fields = new List<Field>();
                for (int i = 0; i + 32 <= descriptors.Length && descriptors[i] != 0x0D; i += 32)
                {
                    fields.Add(new Field
                    {
                        Name = Encoding.ASCII.GetString(descriptors, i, 11).TrimEnd('\0'),
                        Type = (char)descriptors[i + 11],
                        Length = descriptors[i + 16],
                        Decimals = descriptors[i + 17]
                    });
                }

                var data = new byte[records.Count * recordLength + 1];
                int position = 0;
                foreach (var record in records)
                {
                    // The deletion flag: a blank marks a live record.
                    data[position++] = (byte)' ';
                    foreach (var field in fields)
                    {
                        record.TryGetValue(field.Name, out object value);
                        var bytes = FormatValue(field, value);
                        if (bytes.Length > field.Length)
                        {
                            throw new InvalidDataException($"مقدار «{field.Name}» برای «{record.Owner}» بیش از {field.Length} نویسه است");
                        }

                        // Numbers are right-aligned and text left-aligned, with blanks around them.
                        int padding = field.Length - bytes.Length;
                        int start = field.Type == 'N' ? padding : 0;
                        for (int k = 0; k < field.Length; k++)
                        {
                            data[position + k] = (byte)' ';
                        }
                        Buffer.BlockCopy(bytes, 0, data, position + start, bytes.Length);
                        position += field.Length;
                    }
                }
                // The end-of-file mark.
                data[position] = 0x1A;

                stream.Position = headerLength + (long)count * recordLength;
                await stream.WriteAsync(data, 0, data.Length);
                stream.SetLength(stream.Position);

                var today = DateTime.Today;
                header[1] = (byte)(today.Year - 1900);
                header[2] = (byte)today.Month;
                header[3] = (byte)today.Day;
                BitConverter.GetBytes(count + records.Count).CopyTo(header, 4);
                stream.Position = 0;
                await stream.WriteAsync(header, 0, header.Length);
            }
        }

        private static byte[] FormatValue(Field field, object value)
        {
            if (value == null)
            {
                return field.Type == 'N' ? Encoding.ASCII.GetBytes(0.ToString("F" + field.Decimals, CultureInfo.InvariantCulture)) : new byte[0];
            }

            if (field.Type == 'N')
            {
                var number = Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), field.Decimals, MidpointRounding.AwayFromZero);
                return Encoding.ASCII.GetBytes(number.ToString("F" + field.Decimals, CultureInfo.InvariantCulture));
            }

            return IranSystem.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture).Trim());
        }

        /// <summary>A date as the lists write it: the Persian year, month and day, as yyyyMMdd.</summary>
        private static string PersianDate(DateTime? date)
        {
            if (date == null)
            {
                return null;
            }

            var calendar = new PersianCalendar();
            return $"{calendar.GetYear(date.Value):D4}{calendar.GetMonth(date.Value):D2}{calendar.GetDayOfMonth(date.Value):D2}";
        }

        private static async Task ReadExactly(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = await stream.ReadAsync(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    throw new InvalidDataException("فایل الگوی لیست بیمه ناقص است");
                }
                read += n;
            }
        }
    }
}
