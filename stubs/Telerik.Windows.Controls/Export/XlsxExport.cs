// Stand-in for Telerik UI for WPF, written from the project's callers: writes a grid's exported
// rows to an xlsx workbook with the Open XML SDK: a bold header row, numbers as numbers (grouped
// where the column's format asks for it), dates as dates, the rest as text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Telerik.Windows.Controls.GridView
{
    internal static class XlsxExport
    {
        private const uint HeaderStyle = 1;
        private const uint GroupedIntegerStyle = 2;
        private const uint GroupedDecimalStyle = 3;
        private const uint DateStyle = 4;
        private const uint DateTimeStyle = 5;
        private const uint FirstCustomStyle = 6;
        private const uint FirstCustomFormatId = 166;

        /// <summary>
        /// Writes the table as one sheet; the stream is left open.
        /// </summary>
        internal static void Write(Stream stream, ExportTable table)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();
                var customFormats = table.NumberFormats.SelectMany(f => f).Where(f => f != null).Distinct().ToList();
                workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = CreateStylesheet(customFormats);

                var sheetData = new SheetData();
                sheetData.Append(CreateRow(1, table.Headers.Select((h, i) => TextCell(Reference(i, 1), h, HeaderStyle))));
                uint rowIndex = 2;
                for (int r = 0; r < table.Values.Count; r++)
                {
                    uint index = rowIndex;
                    string[] numberFormats = table.NumberFormats[r];
                    sheetData.Append(CreateRow(index, table.Values[r].Select((v, i) => ValueCell(Reference(i, index), v, table.Formats[i],
                        numberFormats[i] == null ? 0 : FirstCustomStyle + (uint)customFormats.IndexOf(numberFormats[i])))));
                    rowIndex++;
                }

                WorksheetPart sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                sheetPart.Worksheet = table.Headers.Length == 0 ? new Worksheet(sheetData) : new Worksheet(CreateColumns(table), sheetData);
                workbookPart.Workbook.AppendChild(new Sheets(new Sheet
                {
                    Id = workbookPart.GetIdOfPart(sheetPart),
                    SheetId = 1,
                    Name = "Sheet1"
                }));
            }
        }

        private static Row CreateRow(uint index, System.Collections.Generic.IEnumerable<Cell> cells)
        {
            var row = new Row { RowIndex = index };
            row.Append(cells);
            return row;
        }

        private static Columns CreateColumns(ExportTable table)
        {
            var columns = new Columns();
            for (int i = 0; i < table.Headers.Length; i++)
            {
                int longest = table.Texts.Select(t => t[i]?.Length ?? 0).DefaultIfEmpty(0).Max();
                double width = Math.Min(60, Math.Max(8, Math.Max(longest, table.Headers[i]?.Length ?? 0) + 2));
                columns.Append(new Column { Min = (uint)(i + 1), Max = (uint)(i + 1), Width = width, CustomWidth = true });
            }
            return columns;
        }

        private static Cell ValueCell(string reference, object value, string format, uint customStyle)
        {
            switch (value)
            {
                case null:
                    return new Cell { CellReference = reference };
                case bool flag:
                    return new Cell { CellReference = reference, DataType = CellValues.Boolean, CellValue = new CellValue(flag ? "1" : "0") };
                case DateTime date:
                    return new Cell
                    {
                        CellReference = reference,
                        CellValue = new CellValue(date.ToOADate().ToString(CultureInfo.InvariantCulture)),
                        StyleIndex = date.TimeOfDay == TimeSpan.Zero ? DateStyle : DateTimeStyle
                    };
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                case ulong _:
                case float _:
                case double _:
                case decimal _:
                    var cell = new Cell
                    {
                        CellReference = reference,
                        DataType = CellValues.Number,
                        CellValue = new CellValue(Convert.ToString(value, CultureInfo.InvariantCulture))
                    };
                    uint style = customStyle != 0 ? customStyle : NumberStyle(format);
                    if (style != 0)
                    {
                        cell.StyleIndex = style;
                    }
                    return cell;
                default:
                    return TextCell(reference, Convert.ToString(value, CultureInfo.CurrentCulture), 0);
            }
        }

        /// <summary>
        /// Grouped digits for an "N" format ("N0", "{0:N0}"), with two decimals unless it is N0.
        /// </summary>
        private static uint NumberStyle(string format)
        {
            int n = format?.IndexOf('N') ?? -1;
            if (n < 0)
            {
                return 0;
            }
            bool noDecimals = n + 1 < format.Length && format[n + 1] == '0';
            return noDecimals ? GroupedIntegerStyle : GroupedDecimalStyle;
        }

        private static Cell TextCell(string reference, string text, uint style)
        {
            var clean = new string((text ?? string.Empty).Where(c => c >= ' ' || c == '\t' || c == '\n' || c == '\r').ToArray());
            var cell = new Cell
            {
                CellReference = reference,
                DataType = CellValues.InlineString,
                InlineString = new InlineString(new Text(clean) { Space = SpaceProcessingModeValues.Preserve })
            };
            if (style != 0)
            {
                cell.StyleIndex = style;
            }
            return cell;
        }

        private static string Reference(int column, uint row)
        {
            string letters = string.Empty;
            for (int c = column + 1; c > 0; c = (c - 1) / 26)
            {
                letters = (char)('A' + (c - 1) % 26) + letters;
            }
            return letters + row.ToString(CultureInfo.InvariantCulture);
        }

        private static Stylesheet CreateStylesheet(System.Collections.Generic.List<string> customFormats)
        {
            var numberingFormats = new NumberingFormats(
                new NumberingFormat { NumberFormatId = 164, FormatCode = "yyyy/mm/dd" },
                new NumberingFormat { NumberFormatId = 165, FormatCode = "yyyy/mm/dd hh:mm" });
            var cellFormats = new CellFormats(
                new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0 },
                new CellFormat { NumberFormatId = 0, FontId = 1, FillId = 0, BorderId = 0, FormatId = 0, ApplyFont = true },
                new CellFormat { NumberFormatId = 3, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0, ApplyNumberFormat = true },
                new CellFormat { NumberFormatId = 4, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0, ApplyNumberFormat = true },
                new CellFormat { NumberFormatId = 164, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0, ApplyNumberFormat = true },
                new CellFormat { NumberFormatId = 165, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0, ApplyNumberFormat = true });
            for (int i = 0; i < customFormats.Count; i++)
            {
                uint id = FirstCustomFormatId + (uint)i;
                numberingFormats.Append(new NumberingFormat { NumberFormatId = id, FormatCode = customFormats[i] });
                cellFormats.Append(new CellFormat { NumberFormatId = id, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0, ApplyNumberFormat = true });
            }
            numberingFormats.Count = (uint)numberingFormats.ChildElements.Count;
            cellFormats.Count = (uint)cellFormats.ChildElements.Count;
            return new Stylesheet(
                numberingFormats,
                new Fonts(
                    new Font(new FontSize { Val = 11 }, new FontName { Val = "Calibri" }),
                    new Font(new Bold(), new FontSize { Val = 11 }, new FontName { Val = "Calibri" }))
                { Count = 2 },
                new Fills(
                    new Fill(new PatternFill { PatternType = PatternValues.None }),
                    new Fill(new PatternFill { PatternType = PatternValues.Gray125 }))
                { Count = 2 },
                new Borders(new Border(new LeftBorder(), new RightBorder(), new TopBorder(), new BottomBorder(), new DiagonalBorder())) { Count = 1 },
                new CellStyleFormats(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 },
                cellFormats);
        }
    }
}
