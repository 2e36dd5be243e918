/*
 * Reading builds a DataTable row by row from the sheet's XML, placing each cell by its reference
 * so that gaps become empty strings, and turning each value to text according to its cell type.
 * Writing goes the other way: the table's column names become row 1 and its rows become rows 2
 * onward of a single sheet. The private helpers convert between column letters and zero-based
 * indexes and between cell types and text, and both directions share them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

/// <summary>
/// Excel workbooks (.xlsx) as tables: the first sheet, its first row the column names, every value
/// as text. Pages pass paths relative to themselves ("../app_data/..."), mapped through the
/// current request; outside a request a path is a file path.
/// </summary>
public static class ExcelHelper
{
    public static DataTable ExcelToTable(string path)
    {
        DataTable table = new DataTable();
        using (SpreadsheetDocument doc = SpreadsheetDocument.Open(MapPath(path), false))
        {
            WorkbookPart workbook = doc.WorkbookPart;
            // The first Sheet element in the workbook's sheet list is used, and a workbook with no
            // sheets makes First throw.
            Sheet sheet = workbook.Workbook.Sheets.Elements<Sheet>().First();
            WorksheetPart worksheet = (WorksheetPart)workbook.GetPartById(sheet.Id);
            // Shared strings are read once into an array indexed by the number a shared-string
            // cell stores; a workbook without a shared-string part gives an empty array.
            string[] strings = workbook.SharedStringTablePart == null ? new string[0]
                : workbook.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().Select(RichText).ToArray();

            foreach (Row row in worksheet.Worksheet.Descendants<Row>())
            {
                List<string> values = new List<string>();
                foreach (Cell cell in row.Elements<Cell>())
                {
                    // Cells may skip empty columns, so the reference decides the slot, and a cell
                    // without a reference goes right after the last one. For example, cells A1="x"
                    // and C1="z" give ["x", "", "z"].
                    int column = cell.CellReference == null ? values.Count : ColumnIndex(cell.CellReference.Value);
                    while (values.Count <= column)
                    {
                        values.Add("");
                    }
                    values[column] = CellText(cell, strings);
                }
                // A row with no text at all is dropped, including blank rows above the header.
                if (values.All(v => v == ""))
                {
                    continue;
                }
                // The first non-blank row becomes the header, and an empty heading gets F plus its
                // 1-based position, so a blank third heading becomes F3. Two identical headings
                // make Columns.Add throw a DuplicateNameException.
                if (table.Columns.Count == 0)
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        table.Columns.Add(values[i] == "" ? "F" + (i + 1) : values[i]);
                    }
                    continue;
                }
                DataRow dr = table.NewRow();
                // Values beyond the header's width are dropped, and missing trailing values become
                // empty strings.
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    dr[i] = i < values.Count ? values[i] : "";
                }
                table.Rows.Add(dr);
            }
        }
        return table;
    }

    public static void TableToExcel(DataTable dt, string path)
    {
        using (SpreadsheetDocument doc = SpreadsheetDocument.Create(MapPath(path), SpreadsheetDocumentType.Workbook))
        {
            WorkbookPart workbook = doc.AddWorkbookPart();
            workbook.Workbook = new Workbook();
            WorksheetPart worksheet = workbook.AddNewPart<WorksheetPart>();
            SheetData data = new SheetData();
            data.Append(NewRow(1, dt.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName)));
            // Data starts at row index 2 so that each RowIndex matches the row number shown in the
            // sheet under the header in row 1.
            uint index = 2;
            foreach (DataRow row in dt.Rows)
            {
                data.Append(NewRow(index++, row.ItemArray));
            }
            worksheet.Worksheet = new Worksheet(data);
            // The Sheet entry points to the worksheet part by its relationship id, so it can only
            // be added once that part exists.
            workbook.Workbook.AppendChild(new Sheets(new Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = "Sheet1" }));
        }
    }

    private static string MapPath(string path)
    {
        HttpContext context = HttpContext.Current;
        // Outside a request, a relative path is resolved against the process's current directory.
        return context != null ? context.Server.MapPath(path) : Path.GetFullPath(path);
    }

    private static string CellText(Cell cell, string[] strings)
    {
        string value = cell.CellValue == null ? "" : cell.CellValue.Text;
        // A cell with no type counts as a number. The value is reparsed and written with at most
        // 15 significant digits in invariant culture, so a stored 0.30000000000000004 comes back
        // as "0.3"; text that does not parse is returned unchanged.
        if (cell.DataType == null || cell.DataType.Value == CellValues.Number)
        {
            double number;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                ? number.ToString("G15", CultureInfo.InvariantCulture) : value;
        }
        if (cell.DataType.Value == CellValues.SharedString)
        {
            // The stored value is an index into the shared string array.
            return strings[int.Parse(value, CultureInfo.InvariantCulture)];
        }
        if (cell.DataType.Value == CellValues.InlineString)
        {
            return cell.InlineString == null ? "" : RichText(cell.InlineString);
        }
        if (cell.DataType.Value == CellValues.Boolean)
        {
            // Booleans are stored as 1 or 0.
            return value == "1" ? "TRUE" : "FALSE";
        }
        // Any other type, such as a formula's string result or an error, returns its stored text.
        return value;
    }

    // The text of a shared or inline string: its own text or its runs, without phonetic hints.
    private static string RichText(OpenXmlElement item)
    {
        return string.Concat(item.ChildElements.Select(e => e is Text ? ((Text)e).Text : e is Run ? ((Run)e).Text?.Text : ""));
    }

    // "A1" -> 0, "AB7" -> 27.
    private static int ColumnIndex(string reference)
    {
        // The letters are read as a base-26 number whose digits run from 1 to 26, and the row
        // digits are ignored. For "AB7", A gives 1, then B gives 1*26+2 = 28, and subtracting 1
        // makes it the zero-based 27.
        int index = 0;
        foreach (char c in reference.TakeWhile(char.IsLetter))
        {
            index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
        }
        return index - 1;
    }

    private static Row NewRow(uint index, IEnumerable<object> values)
    {
        Row row = new Row { RowIndex = index };
        int column = 0;
        foreach (object value in values)
        {
            // The column counter moves on even for null values, so a null or DBNull leaves an
            // empty cell instead of shifting later values to the left.
            string reference = ColumnName(column++) + index;
            if (value == null || value is DBNull)
            {
                continue;
            }
            // Only these numeric types become number cells; anything else, such as DateTime or
            // bool, is written as its ToString text in the current culture.
            if (value is byte || value is short || value is int || value is long || value is decimal || value is double || value is float)
            {
                // The "R" format keeps doubles and floats round-trippable, and invariant culture
                // always writes a dot as the decimal separator, whatever the server's culture.
                string number = value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                    : value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                row.Append(new Cell { CellReference = reference, CellValue = new CellValue(number) });
            }
            else
            {
                // Preserve keeps the leading and trailing spaces of the text when the file is read
                // back.
                row.Append(new Cell(new InlineString(new Text(value.ToString()) { Space = SpaceProcessingModeValues.Preserve }))
                {
                    CellReference = reference,
                    DataType = CellValues.InlineString
                });
            }
        }
        return row;
    }

    // 0 -> "A", 27 -> "AB".
    private static string ColumnName(int index)
    {
        string name = "";
        // The loop writes bijective base 26. For 27, index becomes 28, (28-1)%26 = 1 gives "B",
        // index becomes 27/26 = 1, (1-1)%26 = 0 prepends "A", and index 0 ends the loop with "AB".
        for (index++; index > 0; index = (index - 1) / 26)
        {
            name = (char)('A' + (index - 1) % 26) + name;
        }
        return name;
    }
}
