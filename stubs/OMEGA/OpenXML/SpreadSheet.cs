// Stand-in for the OMEGA library: OMEGA.OpenXML.Excel.SpreadSheet, written from the project's
// callers; switches every worksheet of an xlsx package to right-to-left with DocumentFormat.OpenXml.
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace OMEGA.OpenXML.Excel
{
    public static class SpreadSheet
    {
        /// <summary>
        /// Sets RightToLeft on every sheet view of the workbook held in the stream and writes the
        /// package back to it. The stream must be readable, writable and seekable; it is read from
        /// its start and is left open.
        /// </summary>
        public static void MakeRight2LeftLayout(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            using (var document = SpreadsheetDocument.Open(stream, true))
            {
                foreach (var worksheetPart in document.WorkbookPart.WorksheetParts)
                {
                    var worksheet = worksheetPart.Worksheet;
                    var sheetViews = worksheet.GetFirstChild<SheetViews>();
                    if (sheetViews == null)
                    {
                        sheetViews = new SheetViews(new SheetView { WorkbookViewId = 0U });
                        // sheetViews follows sheetPr and dimension in the worksheet schema.
                        OpenXmlElement anchor = (OpenXmlElement)worksheet.GetFirstChild<SheetDimension>()
                            ?? worksheet.GetFirstChild<SheetProperties>();
                        if (anchor != null)
                        {
                            worksheet.InsertAfter(sheetViews, anchor);
                        }
                        else
                        {
                            worksheet.PrependChild(sheetViews);
                        }
                    }

                    if (!sheetViews.Elements<SheetView>().Any())
                    {
                        sheetViews.AppendChild(new SheetView { WorkbookViewId = 0U });
                    }

                    foreach (var view in sheetViews.Elements<SheetView>())
                    {
                        view.RightToLeft = true;
                    }

                    worksheet.Save();
                }
            }
        }
    }
}
