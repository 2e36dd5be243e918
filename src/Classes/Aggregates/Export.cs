/*
 * Turns numbers exported from a Telerik grid into Excel number formats, and writes a grid to an
 * xlsx stream. Grid_ElementExportingToDocument is meant to handle the grid's
 * ElementExportingToDocument event: it sorts each value into a numeric kind, then CellFormat turns
 * the column's DataFormatString into an Excel pattern, using GetFormatFromString to split off the
 * letter and digit count. GridToExcel exports on the dispatcher thread and then sets the written
 * sheet to right-to-left layout.
 */
using OMEGA.OpenXML.Excel;
using System;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

/// <summary>
/// خروجی اکسل و ... کلاس ها
/// </summary>
namespace Salary.Classes.Aggregates
{
    public static class Export
    {
        static int rowNo;
        private enum DataTypes { Int, Decimal, Double, String }

        /// <summary>
        /// back format
        /// </summary>
        /// <param name="format">string format value</param>
        /// <returns>char of format type , and number of format type</returns>
        private static (string, int) GetFormatFromString(string format)
        {
            // The lazy prefix skips anything before the first letter, the first group takes that
            // letter and the second takes any digits right after it, so "n2" gives ("N", 2) and
            // "{0:P}" gives ("P", 0).
            var matches = System.Text.RegularExpressions.Regex.Match(format.ToUpper(), ".*?([A-Z])([0-9]*)");
            if (matches.Success)
            {
                var type = matches.Groups[1].Value;
                string length = "0";
                // Group 2 is empty when no digits follow the letter, so the length stays 0.
                if (matches.Groups.Count>=2 && !string.IsNullOrEmpty(matches.Groups[2].Value))
                {
                    length = matches.Groups[2].Value;
                }

                return (type, int.Parse(length));
            }
            else return (null, 0);

        }



        /// <summary>
        /// آماده سازی فرمت برای نمایشر
        /// </summary>
        private static string CellFormat(string format, bool isDouble)
        {
            // With no format, whole numbers get "0" and fractional types get two decimals.
            if (string.IsNullOrEmpty(format))
            {
                if (isDouble) return "0.00";

                else return "0";
            }
            var (type, length) = GetFormatFromString(format);

            // For example, "N2" becomes "#,##0.00" with a thousands separator.
            if (type == "N")
            {
                if (length == 0)
                    return "#,##0";
                else
                    return "#,##0." + new string('0', length);
            }
            else if (type == "P")
            {
                // For example, "P1" becomes "0.0%".
                if (length == 0)
                    return "0%";
                else
                    return "0." + new string('0', length) + "%";
            }
            else if (format.Contains("#"))
            {
                return format;
            }
            else
                return "0";

        }




        /// <summary>
        /// Gives each exported number the Excel format that matches its column's display format.
        /// </summary>
        public static void Grid_ElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
        {
            DataTypes type;
            switch (e.Value)
            {
                case int _:
                case long _:
                case short _:
                case byte _:
                    type = DataTypes.Int;
                    break;
                case decimal _:
                    type = DataTypes.Decimal;
                    break;
                case double _:
                case float _:
                    type = DataTypes.Double;
                    break;
                default:
                    type = DataTypes.String;
                    break;
            }
            // Text and any other non-numeric value keep the default format, and decimal and double
            // values count as fractional.
            if (type != DataTypes.String)
                e.NumberFormat = CellFormat(e.Column.DataFormatString, type != DataTypes.Int);
        }

        public static void GridToExcel(Dispatcher dispatue, RadGridView grid, Stream output)
        {
            // Invoke blocks until the export finishes on the UI thread, so the stream holds the
            // whole workbook before its layout is changed.
            dispatue.Invoke(new Action(delegate
            {
                grid.ExportToXlsx(output);
            }));

            SpreadSheet.MakeRight2LeftLayout(output);


        }





    }
}
