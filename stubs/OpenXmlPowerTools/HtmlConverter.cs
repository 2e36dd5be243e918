// Stand-in for OpenXmlPowerTools: HtmlConverter, written from the project's callers; turns the main
// document of a Word file into simple HTML with DocumentFormat.OpenXml: one <p> per paragraph
// (bold and italic runs as <b> and <i>, right-to-left paragraphs with dir="rtl") and tables as
// <table><tr><td>. Styles, images, numbering and headers are not carried over.
using System.Collections.Generic;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlPowerTools
{
    public static class HtmlConverter
    {
        public static XElement ConvertToHtml(WordprocessingDocument document, HtmlConverterSettings settings)
        {
            var body = new XElement("body");
            var documentBody = document.MainDocumentPart?.Document?.Body;
            if (documentBody != null)
            {
                AddBlocks(body, documentBody);
            }

            return new XElement("html",
                new XElement("head", new XElement("meta", new XAttribute("charset", "utf-8"))),
                body);
        }

        // Paragraphs and tables of a body, a table cell or a content control.
        private static void AddBlocks(XElement target, OpenXmlElement container)
        {
            foreach (var child in container.Elements())
            {
                switch (child)
                {
                    case Paragraph paragraph:
                        target.Add(ConvertParagraph(paragraph));
                        break;
                    case Table table:
                        target.Add(ConvertTable(table));
                        break;
                    case SdtBlock block when block.SdtContentBlock != null:
                        AddBlocks(target, block.SdtContentBlock);
                        break;
                }
            }
        }

        private static XElement ConvertParagraph(Paragraph paragraph)
        {
            // An empty string keeps an empty paragraph written as <p></p>, not <p />.
            var p = new XElement("p", string.Empty);
            if (IsOn(paragraph.ParagraphProperties?.BiDi))
            {
                p.SetAttributeValue("dir", "rtl");
            }

            AddInlines(p, paragraph);
            return p;
        }

        // Runs of a paragraph, also inside hyperlinks, fields, inserted text and inline content
        // controls; deleted text is left out.
        private static void AddInlines(XElement target, OpenXmlElement container)
        {
            foreach (var child in container.Elements())
            {
                switch (child)
                {
                    case Run run:
                        AddRun(target, run);
                        break;
                    case ParagraphProperties _:
                    case DeletedRun _:
                        break;
                    default:
                        AddInlines(target, child);
                        break;
                }
            }
        }

        private static void AddRun(XElement target, Run run)
        {
            var nodes = new List<object>();
            foreach (var child in run.Elements())
            {
                switch (child)
                {
                    case Text text:
                        nodes.Add(text.Text);
                        break;
                    case TabChar _:
                        nodes.Add("\t");
                        break;
                    case Break _:
                    case CarriageReturn _:
                        nodes.Add(new XElement("br"));
                        break;
                    case NoBreakHyphen _:
                        nodes.Add("-");
                        break;
                }
            }

            if (nodes.Count == 0)
            {
                return;
            }

            // Persian text carries its bold and italic in the complex-script properties.
            var properties = run.RunProperties;
            object content = nodes;
            if (IsOn(properties?.Italic) || IsOn(properties?.ItalicComplexScript))
            {
                content = new XElement("i", content);
            }

            if (IsOn(properties?.Bold) || IsOn(properties?.BoldComplexScript))
            {
                content = new XElement("b", content);
            }

            target.Add(content);
        }

        private static XElement ConvertTable(Table table)
        {
            var result = new XElement("table");
            if (IsOn(table.GetFirstChild<TableProperties>()?.BiDiVisual))
            {
                result.SetAttributeValue("dir", "rtl");
            }

            foreach (var row in table.Elements<TableRow>())
            {
                var tr = new XElement("tr");
                foreach (var cell in row.Elements<TableCell>())
                {
                    var td = new XElement("td", string.Empty);
                    var span = cell.TableCellProperties?.GridSpan?.Val;
                    if (span != null && span.Value > 1)
                    {
                        td.SetAttributeValue("colspan", span.Value);
                    }

                    AddBlocks(td, cell);
                    tr.Add(td);
                }

                result.Add(tr);
            }

            return result;
        }

        // An on/off property is on when present, unless its value says false.
        private static bool IsOn(OnOffType property)
        {
            return property != null && (property.Val == null || property.Val.Value);
        }

        private static bool IsOn(OnOffOnlyType property)
        {
            return property != null && (property.Val == null || property.Val.Value == OnOffOnlyValues.On);
        }
    }
}
