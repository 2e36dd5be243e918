/*
 * Round-trips a DataTable through ExcelHelper: it writes the table to a temporary .xlsx, checks
 * the package with the Open XML validator, and reads it back. It then overwrites the same file
 * with a workbook from WebSite.WriteWorkbook and reads that one too.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using Xunit;

namespace Salary.Web.Tests
{
    public class ExcelHelperTests
    {
        [Fact]
        public void WritesAWorkbookThatItReadsBackAndThatIsValid()
        {
            DataTable table = new DataTable();
            table.Columns.Add("姓名");
            table.Columns.Add("员工号");
            table.Columns.Add("基本工资", typeof(double));
            table.Columns.Add("奖金", typeof(decimal));
            // The double 4166.666666666667 comes back as "4166.66666666667" (15 significant
            // digits), and the decimal 500m comes back as "500".
            table.Rows.Add("张三", "007", 4166.666666666667, 500m);
            // The spaces around the name survive, and DBNull reads back as an empty string, so
            // every cell is returned as text.
            table.Rows.Add(" 李四 ", "1002", 3000, DBNull.Value);
            // A Guid name keeps parallel runs apart, and the finally block deletes the file even
            // when an assert fails.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                ExcelHelper.TableToExcel(table, file);
                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
                {
                    Assert.Empty(new OpenXmlValidator().Validate(doc));
                }

                DataTable read = ExcelHelper.ExcelToTable(file);
                Assert.Equal(new[] { "姓名", "员工号", "基本工资", "奖金" }, read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new object[] { "张三", "007", "4166.66666666667", "500" }, read.Rows[0].ItemArray);
                Assert.Equal(new object[] { " 李四 ", "1002", "3000", "" }, read.Rows[1].ItemArray);
                // The header row becomes the column names, not a third data row.
                Assert.Equal(2, read.Rows.Count);

                // A workbook as Excel writes it: text in the shared-string table.
                WebSite.WriteWorkbook(file, new object[] { "员工号", "管理员" }, new object[] { "1001", "是" }, new object[] { 1002, "否" });
                read = ExcelHelper.ExcelToTable(file);
                Assert.Equal(new object[] { "1001", "是" }, read.Rows[0].ItemArray);
                // The number 1002 is written as a number and reads back as the string "1002".
                Assert.Equal(new object[] { "1002", "否" }, read.Rows[1].ItemArray);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
