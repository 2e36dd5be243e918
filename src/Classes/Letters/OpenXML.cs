/*
 * Fills a Word letter template in place through the Open XML SDK. It replaces named signature and
 * stamp pictures with supplied image bytes, fills MERGEFIELD fields and regex patterns in the
 * body, headers and footers, and splices in the paragraphs and tables of a second document at a
 * marker paragraph. Open must run first, because every other member works on the document and
 * model it stores; Dispose closes them. While splicing, the Copy methods copy parts of the source
 * into the letter and record old-to-new relationship ids in three maps, which ChangeIds then
 * rewrites in each inserted element.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using OpenXmlPowerTools;
using OMEGA.XML;
using Salary.Models;
using Salary.Models.Letters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Drawing.Pictures;
using Picture = DocumentFormat.OpenXml.Drawing.Pictures.Picture;
using System.Text;

namespace Salary.Classes.Letters
{
    /// <summary>
    /// Works on one opened document at a time; disposing it closes that document.
    /// </summary>
    public class OpenXML : IDisposable
    {
        /// <summary>
        /// Multiplier from centimetres to the cx/cy values written by ChangeImageSize; for example,
        /// 2 cm becomes (long)(2 * 360276) = 720552.
        /// </summary>
        const double SizeFromCM = 360276;

        /// <summary>
        /// Set by Open and read by every other member.
        /// </summary>
        private WordprocessingDocument CurrentDocument;
        /// <summary>
        /// Supplies the signature, stamp and extra sign images and their sizes to
        /// ChangeSignAndStamp.
        /// </summary>
        private WordFile CurrentModel;

        /// <summary>
        /// Maps source relationship ids to letter ids for diagram and chart parts. Each Copy call
        /// builds its map anew, and ReplaceMainText reads the maps after the Copy calls.
        /// </summary>
        private Dictionary<string, string> DiagramDic;
        /// <summary>
        /// Maps source image relationship ids to letter ids, built by CopyImages.
        /// </summary>
        private Dictionary<string, string> PictureDic;
        /// <summary>
        /// Maps ids of embedded packages and hyperlinks, built by CopyEmbeds.
        /// </summary>
        private Dictionary<string, string> EmbedDic;

        /// <summary>
        /// Finds the first Drawing whose XML contains name="..." by searching the main body, then
        /// each header, then each footer. Its image part is resolved through the part that owns the
        /// drawing, because relationship ids are local to a part. Returns (null, null) when no
        /// drawing or picture is found; the image part is also null if the id points to a part that
        /// is not an image.
        /// </summary>
        private (ImagePart imagePart, Drawing drawing) GetImagePartByName(string name)
        {
            bool isMain = false;
            FooterPart footerPart = null;
            HeaderPart headerPart = null;
            // A plain substring test with the closing quote, so "sign" matches name="sign" but not
            // name="sign-png" or name="sign1".
            Drawing drawing = CurrentDocument.MainDocumentPart.Document.Descendants<Drawing>().FirstOrDefault(x => x.InnerXml.Contains($"name=\"{name}\""));
            // Records which part owns the drawing, so the id is resolved in that part below.
            isMain = drawing is not null;
            if (drawing is null)
            {
                var previousHeaderPart = CurrentDocument.MainDocumentPart.HeaderParts;
                foreach (var currentHeaderPart in previousHeaderPart)
                {
                    drawing = currentHeaderPart.Header.Descendants<Drawing>().FirstOrDefault(x => x.InnerXml.Contains($"name=\"{name}\""));
                    if (drawing is not null)
                    {
                        headerPart = currentHeaderPart;
                        break;
                    }
                }
            }
            if (drawing is null)
            {
                var previousFooterParts = CurrentDocument.MainDocumentPart.FooterParts;
                foreach (var currentFooterPart in previousFooterParts)
                {
                    drawing = currentFooterPart.Footer.Descendants<Drawing>().FirstOrDefault(x => x.InnerXml.Contains($"name=\"{name}\""));
                    if (drawing is not null)
                    {
                        footerPart = currentFooterPart;
                        break;
                    }
                }
            }

            if (drawing is not null)
            {
                // Only the first picture inside the drawing is used.
                var picute = drawing.Descendants<Picture>().FirstOrDefault();
                if (picute is not null)
                {
                    // The picture is reparsed as an XElement so the asvg:svgBlip extension can be
                    // found by namespace; the namespaces bound to the asvg and r prefixes are
                    // looked up from it.
                    var xPicture = XElement.Parse(picute.OuterXml);
                    var ns = xPicture.GetAllNamespaces();
                    var asvg = (XNamespace)ns.LookupNamespace("asvg");
                    var r = (XNamespace)ns.LookupNamespace("r");

                    var svgBlip = xPicture
                        .Descendants(asvg + "svgBlip")
                        .FirstOrDefault();
                    string id;
                    // An SVG picture carries its own r:embed on the svgBlip, and that id wins;
                    // otherwise the plain blip's embed id is used, which for such pictures names
                    // the fallback bitmap.
                    if (svgBlip is not null)
                    {
                        id = svgBlip.Attribute(r + "embed").Value;
                    }
                    else
                    {
                        id = (string)picute.BlipFill.Blip.Embed;
                    }
                    if (isMain)
                    {
                        return (CurrentDocument.MainDocumentPart.GetPartById(id) as ImagePart,
                            drawing);
                    }
                    else if (headerPart is not null)
                    {
                        return (headerPart.GetPartById(id) as ImagePart, drawing);
                    }
                    else if (footerPart is not null)
                    {
                        return (footerPart.GetPartById(id) as ImagePart, drawing);
                    }
                }
            }

            return (null, null);
        }

        /// <summary>
        /// Rewrites every cx="digits" and every cy="digits" in the drawing's XML, including the
        /// outer extent and the inner shape extent, with the size in centimetres times SizeFromCM.
        /// Assigning InnerXml reparses the drawing's children, so references to old child elements
        /// go stale.
        /// </summary>
        private void ChangeImageSize(Drawing drawing, double width, double height)
        {
            Regex regex = new Regex("cx=\"\\d+\"");
            long wSize = (long)(width * SizeFromCM);
            long hSize = (long)(height * SizeFromCM);

            drawing.InnerXml = regex.Replace(drawing.InnerXml, $"cx=\"{wSize}\"");
            regex = new Regex("cy=\"\\d+\"");
            drawing.InnerXml = regex.Replace(drawing.InnerXml, $"cy=\"{hSize}\"");
        }

        /// <summary>
        /// Overwrites the bytes of the named picture's image part and resizes its drawing. Returns
        /// false and changes nothing when GetImagePartByName finds no image part. In preview mode
        /// the bytes are read as UTF-8 SVG text and recoloured before writing.
        /// </summary>
        private bool ChangePicture(string name, byte[] svgData, double width, double height, bool isPreview = false)
        {
            (ImagePart imagePart, Drawing drawing) = GetImagePartByName(name);
            if (imagePart is not null)
            {
                ChangeImageSize(drawing, width, height);
                if (isPreview)
                {
                    var str = Encoding.UTF8.GetString(svgData);
                    // فقط رنگ‌های داخل fill: رو هدف بگیر (نه style مثل display:inline)
                    // pattern: fill:#XXXXXX  یا  fill: #XXXXXX  یا  fill="#XXXXXX"
                    var pattern = @"(fill\s*[:=]\s*[""']?)#[0-9A-Fa-f]{6}";
                    var gray = "#B0B0B0";
                    // Every six-digit fill colour is replaced with grey to mark a preview; the
                    // attribute or style around it is kept. Shorthand three-digit colours and
                    // non-hex colours are not matched.
                    str = Regex.Replace(str, pattern, "${1}" + gray);
                    svgData = Encoding.UTF8.GetBytes(str);
                }
                // The part's stream is emptied first, so no byte of a longer old image remains.
                using (BinaryWriter writer = new BinaryWriter(imagePart.GetStream(FileMode.Create)))
                {
                    writer.Write(svgData);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the stream for editing; Save writes the changes back into this same stream.
        /// </summary>
        public void Open(Stream stream, WordFile model)
        {
            CurrentDocument = WordprocessingDocument.Open(stream, true);
            CurrentModel = model;
        }

        public void Save()
        {
            CurrentDocument.Save();
        }

        public void SaveAs(string filePath)
        {
            // SaveAs returns a separate document bound to the file. It is closed and disposed here
            // so the file is released, while CurrentDocument stays open for further edits.
            var doc = CurrentDocument.SaveAs(filePath);
            doc.Close();
            doc.Dispose();
        }

        /// <summary>
        /// Chooses SVG or PNG for the sign and stamp. With useSVG set and SVG data present, the SVG
        /// goes into the picture named "stamp" or "sign". The base64 PNG strings go into "sign-png"
        /// or "stamp-png" only when SVG is off or absent for that image. For example, useSVG true,
        /// SignSVG null and Sign set replaces "sign-png". Sizes are read through .Value, so a size
        /// must be set whenever its image is. A picture missing from the template is passed over,
        /// since ChangePicture's result is ignored.
        /// </summary>
        public void ChangeSignAndStamp(bool useSVG, bool isPreview)
        {
            if (CurrentModel.StampSVG is not null && useSVG)
            {
                ChangePicture("stamp", CurrentModel.StampSVG, CurrentModel.StampSize.Value.Width, CurrentModel.StampSize.Value.Height, isPreview);
            }
            if (CurrentModel.SignSVG is not null && useSVG)
            {
                ChangePicture("sign", CurrentModel.SignSVG, CurrentModel.SignSize.Value.Width, CurrentModel.SignSize.Value.Height, isPreview);
            }
            if (!string.IsNullOrEmpty(CurrentModel.Sign))
            {
                if (!useSVG || CurrentModel.SignSVG is null)
                {
                    // PNG data is written without the preview flag, so it is never recoloured.
                    ChangePicture("sign-png", Convert.FromBase64String(CurrentModel.Sign), CurrentModel.SignSize.Value.Width, CurrentModel.SignSize.Value.Height);

                }
            }
            if (!string.IsNullOrEmpty(CurrentModel.Stamp))
            {
                if (!useSVG || CurrentModel.StampSVG is null)
                {
                    ChangePicture("stamp-png", Convert.FromBase64String(CurrentModel.Stamp), CurrentModel.StampSize.Value.Width, CurrentModel.StampSize.Value.Height);
                }
            }
            // Extra sign i goes into the picture named "sign{i+1}"; the first entry fills "sign1".
            for (int i = 0; i < CurrentModel.OtherSigns.Count; i++)
            {
                var sign = CurrentModel.OtherSigns[i];
                ChangePicture($"sign{i + 1}", sign.SVG, sign.Size.Width, sign.Size.Height, true);
            }
        }

        /// <summary>
        /// Appends a deep clone of every child of the source footnotes to the letter's footnotes,
        /// creating the part first if the letter has none. The letter's own footnotes remain, and
        /// the clones keep their source ids.
        /// </summary>
        private void CopyFootnotes(WordprocessingDocument textDoc)
        {
            var fp = textDoc.MainDocumentPart.FootnotesPart;

            if (fp != null)
            {
                if (CurrentDocument.MainDocumentPart.FootnotesPart == null)
                {
                    CurrentDocument.MainDocumentPart.AddNewPart<FootnotesPart>().Footnotes = new Footnotes();
                }

                foreach (OpenXmlElement e in fp.Footnotes)
                {
                    CurrentDocument.MainDocumentPart.FootnotesPart.Footnotes.Append(e.CloneNode(true));
                }
            }
        }

        /// <summary>
        /// Gathers the source's diagram colour, data, layout, persisted layout, style and chart
        /// parts, adds each to the letter with AddPart, and records the old-to-new id pair in
        /// DiagramDic.
        /// </summary>
        private void CopyDiagrams(WordprocessingDocument textDoc)
        {
            List<OpenXmlPart> diagramParts = new List<OpenXmlPart>();

            var dcp = textDoc.MainDocumentPart.DiagramColorsParts;
            if (dcp != null)
                diagramParts.AddRange(dcp);

            var ddp = textDoc.MainDocumentPart.DiagramDataParts;
            if (ddp != null)
                diagramParts.AddRange(ddp);

            var dlp = textDoc.MainDocumentPart.DiagramLayoutDefinitionParts;
            if (dlp != null)
                diagramParts.AddRange(dlp);

            var dplp = textDoc.MainDocumentPart.DiagramPersistLayoutParts;
            if (dplp != null)
                diagramParts.AddRange(dplp);

            var dsp = textDoc.MainDocumentPart.DiagramStyleParts;
            if (dsp != null)
                diagramParts.AddRange(dsp);

            diagramParts.AddRange(textDoc.MainDocumentPart.ChartParts);

            // A new map per call, so only ids from the latest source document are rewritten.
            DiagramDic = new Dictionary<string, string>();
            foreach (var part in diagramParts)
            {
                var p = CurrentDocument.MainDocumentPart.AddPart(part);
                DiagramDic.Add(textDoc.MainDocumentPart.GetIdOfPart(part), CurrentDocument.MainDocumentPart.GetIdOfPart(p));
            }
        }

        /// <summary>
        /// Copies each image part's bytes into a new image part of the same content type and
        /// records the old-to-new relationship id, for example "rId7" to "rId15".
        /// </summary>
        private void CopyImages(WordprocessingDocument text)
        {
            PictureDic = new Dictionary<string, string>();
            foreach (ImagePart part in text.MainDocumentPart.ImageParts)
            {
                string oldId = text.MainDocumentPart.GetIdOfPart(part);
                var p = CurrentDocument.MainDocumentPart.AddImagePart(part.ContentType);

                // The source stream is disposed after FeedData has read it into the new part.
                using (var stream = part.GetStream())
                {
                    p.FeedData(stream);
                }
                var newId = CurrentDocument.MainDocumentPart.GetIdOfPart(p);

                PictureDic.Add(oldId, newId);
            }
        }

        /// <summary>
        /// Copies embedded package parts in the same way as CopyImages, then adds each source
        /// hyperlink to the letter, all into one map.
        /// </summary>
        private void CopyEmbeds(WordprocessingDocument text)
        {
            EmbedDic = new Dictionary<string, string>();
            foreach (EmbeddedPackagePart part in text.MainDocumentPart.EmbeddedPackageParts)
            {
                string oldId = text.MainDocumentPart.GetIdOfPart(part);
                var p = CurrentDocument.MainDocumentPart.AddEmbeddedPackagePart(part.ContentType);

                using (var stream = part.GetStream())
                {
                    p.FeedData(stream);
                }
                var newId = CurrentDocument.MainDocumentPart.GetIdOfPart(p);

                EmbedDic.Add(oldId, newId);
            }
            // Links are relationships without a part; each gets its own id in the letter too.
            foreach (HyperlinkRelationship link in text.MainDocumentPart.HyperlinkRelationships)
            {
                EmbedDic.Add(link.Id, CurrentDocument.MainDocumentPart.AddHyperlinkRelationship(link.Uri, link.IsExternal).Id);
            }
        }

        /// <summary>
        /// Collects field begin and end markers from the body, then from each header, then from
        /// each footer, and pairs the i-th begin with the i-th end. Nothing is changed if the
        /// counts differ. For each pair, the sibling runs between the begin run and the end run are
        /// walked, so the end run must be a later sibling of the begin run. A field whose name has
        /// a MergeList entry becomes plain text holding the formatted value.
        /// </summary>
        public void MailMerge(ICollection<MergeList> mergeLists)
        {
            // Matches instruction text such as " MERGEFIELD Amount:money \* MERGEFORMAT",
            // capturing "Amount:money".
            Regex regex = new Regex(@"^\s*MERGEFIELD\s+([\w:]+)\s+\\\*\s+MERGEFORMAT");
            var Starts = CurrentDocument.MainDocumentPart.Document.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Begin).ToList();
            var Ends = CurrentDocument.MainDocumentPart.Document.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.End).ToList();
            var HeaderParts = CurrentDocument.MainDocumentPart.HeaderParts;
            var FooterParts = CurrentDocument.MainDocumentPart.FooterParts;
            foreach (var hp in HeaderParts)
            {
                Starts.AddRange(hp.Header.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Begin));
                Ends.AddRange(hp.Header.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.End));
            }
            foreach (var fp in FooterParts)
            {
                Starts.AddRange(fp.Footer.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Begin));
                Ends.AddRange(fp.Footer.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.End));
            }
            if (Starts.Count == Ends.Count)
            {
                for (int i = 0; i < Starts.Count; i++)
                {
                    var prs = Starts[i].Parent;
                    var pre = Ends[i].Parent;
                    var removeList = new List<OpenXmlElement> { prs };
                    var run = prs;
                    string replaceValue = string.Empty;
                    bool wasSeparated = false;
                    bool wasFirst = false;
                    while ((run = run.NextSibling()) != pre)
                    {
                        bool add = true;
                        //check start and replace
                        if (replaceValue == string.Empty)
                        {
                            var match = regex.Match(run.InnerText);
                            if (match.Success)
                            {
                                // A field named "Amount:money" is the variable "Amount",
                                // written in the "money" format.
                                var key = match.Groups[1].Value.Split(':');
                                // Titles are compared exactly, and the first entry with that title
                                // is used.
                                var ms = mergeLists.Where(x => x.Title == key[0]);
                                if (ms.Count() > 0)
                                {
                                    // The format part is passed as null when the name has no ':'
                                    // suffix.
                                    replaceValue = MSWord.FormatMailMerge(ms.First().Value, key.Length > 1 ? key[1] : null);
                                }
                                else
                                {
                                    // An unknown name stops the walk; wasFirst stays false, so the
                                    // field is left untouched.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //skip by separate
                            if (!wasSeparated && run.OfType<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Separate).Count() > 0)
                            {
                                wasSeparated = true;
                            }
                            //check replace
                            else if (wasSeparated && replaceValue != string.Empty && wasFirst is false)
                            {
                                // Only the first Text in this run receives the value, and the run
                                // is kept in place of the field.
                                var ts = run.OfType<Text>();
                                if (ts.Count() > 0)
                                {
                                    ts.First().Text = replaceValue;
                                    add = false;
                                    wasFirst = true;
                                }
                            }
                        }
                        // The instruction run, the separator run and every other result run are
                        // queued for removal.
                        if (add)
                        {
                            removeList.Add(run);
                        }
                    }
                    removeList.Add(pre);
                    // Removal happens only once a value has been written. A field with no
                    // Text-bearing run after its separator is left as it was.
                    if (wasFirst)
                    {
                        removeList.ForEach(x =>
                        {
                            x.Remove();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the distinct field names, with any format suffix, found between paired begin and
        /// end markers in the body, headers and footers. Unlike MailMerge, it tests every run in a
        /// field and never stops early. An empty array results when the begin and end counts
        /// differ.
        /// </summary>
        public string[] GetMailMerges()
        {
            HashSet<string> list = new HashSet<string>();
            // As in MailMerge, a name may carry its format after ':' (for example Amount:money).
            Regex regex = new Regex(@"^\s*MERGEFIELD\s+([\w:]+)\s+\\\*\s+MERGEFORMAT");
            var Starts = CurrentDocument.MainDocumentPart.Document.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Begin).ToList();
            var Ends = CurrentDocument.MainDocumentPart.Document.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.End).ToList();
            var HeaderParts = CurrentDocument.MainDocumentPart.HeaderParts;
            var FooterParts = CurrentDocument.MainDocumentPart.FooterParts;
            foreach (var hp in HeaderParts)
            {
                Starts.AddRange(hp.Header.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Begin));
                Ends.AddRange(hp.Header.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.End));
            }
            foreach (var fp in FooterParts)
            {
                Starts.AddRange(fp.Footer.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.Begin));
                Ends.AddRange(fp.Footer.Descendants<FieldChar>().Where(x => x.FieldCharType == FieldCharValues.End));
            }
            if (Starts.Count == Ends.Count)
            {
                for (int i = 0; i < Starts.Count; i++)
                {
                    var prs = Starts[i].Parent;
                    var pre = Ends[i].Parent;
                    var run = prs;
                    while ((run = run.NextSibling()) != pre)
                    {
                        var match = regex.Match(run.InnerText);
                        if (match.Success)
                        {
                            var key = match.Groups[1].Value;
                            list.Add(key);
                        }
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Closes and then disposes the document opened by Open.
        /// </summary>
        public void Dispose()
        {
            CurrentDocument.Close();
            CurrentDocument.Dispose();
        }

        /// <summary>
        /// Treats each key as a regex pattern and each value as its replacement, so group
        /// references such as $1 work. The pairs run in dictionary order over each Text element of
        /// the body, headers and footers, so later pairs see the output of earlier ones. A match
        /// must lie within one Text element's text; for example, the pair "\d{4}" to "####" turns
        /// "Year 2020" into "Year ####" only when those characters share one element.
        /// </summary>
        public void SearchAndReplace(Dictionary<string, string> pairs)
        {
            var body = CurrentDocument.MainDocumentPart.Document;
            var headerParts = CurrentDocument.MainDocumentPart.HeaderParts;
            var footerParts = CurrentDocument.MainDocumentPart.FooterParts;
            foreach (var text in body.Descendants<Text>())
            {
                foreach (var pair in pairs)
                {
                    Regex regex = new Regex(pair.Key);
                    text.Text = regex.Replace(text.Text, pair.Value);
                }
            }
            foreach (var part in headerParts)
            {
                foreach (var text in part.RootElement.Descendants<Text>())
                {
                    foreach (var pair in pairs)
                    {
                        Regex regex = new Regex(pair.Key);
                        text.Text = regex.Replace(text.Text, pair.Value);
                    }
                }
            }
            foreach (var part in footerParts)
            {
                foreach (var text in part.RootElement.Descendants<Text>())
                {
                    foreach (var pair in pairs)
                    {
                        Regex regex = new Regex(pair.Key);
                        text.Text = regex.Replace(text.Text, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the whole current document to HTML with OpenXmlPowerTools' default settings,
        /// including any edits made so far.
        /// </summary>
        public XElement ToHtml()
        {
            return HtmlConverter.ConvertToHtml(CurrentDocument, new HtmlConverterSettings());
        }

        /// <summary>
        /// Uses two top-level body paragraphs found by their exact inner text: a title marker and a
        /// line marker. Without the title marker, nothing changes. When copy is empty or showCopy
        /// is false, both markers are removed. Otherwise the title marker's first Text receives the
        /// fixed title, and the line marker is cloned once per line.
        /// </summary>
        public void ReplaceCopyOfLetterText(bool showCopy, string copy)
        {
            var body = CurrentDocument.MainDocumentPart.Document.Body;
            var start = body.OfType<Paragraph>().FirstOrDefault(x => x.InnerText == "ببرونوشتتیتربب");
            if (start is not null)
            {
                var add = body.OfType<Paragraph>().FirstOrDefault(x => x.InnerText == "ببرونوشتمتنبب");
                if (string.IsNullOrEmpty(copy) || showCopy is false)
                {
                    if (add is not null)
                    {
                        add.Remove();
                    }
                    start.Remove();
                    return;
                }
                else
                {
                    start.Descendants<Text>().First().Text = "رونوشت:";
                    if (add is not null)
                    {
                        var lastAdded = add;
                        // Lines are split on Environment.NewLine and blank ones dropped; on
                        // Windows "A\r\n\r\nB" yields two paragraphs, A then B. Each clone goes
                        // after the previous one, keeping the order, and the template line itself
                        // is then removed.
                        foreach (var line in copy.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            lastAdded = lastAdded.InsertAfterSelf((Paragraph)add.CloneNode(true));
                            lastAdded.Descendants<Text>().First().Text = line;
                        }
                        add.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the top-level body paragraph whose text equals the marker with the top-level
        /// paragraphs and tables of the document in textStream. It also brings over diagrams,
        /// images, embeds, links, numbering, styles, fonts and footnotes. The source is read from
        /// position 0 and opened for editing; nothing happens when the marker is absent.
        /// </summary>
        public void ReplaceMainText(Stream textStream)
        {
            HashSet<Style> styles = new HashSet<Style>();
            // Finds style references such as <w:pStyle w:val="Heading1"/>, where \w also admits
            // rStyle and tStyle, and captures the id in the group "header".
            Regex regex = new Regex(@"<w:\wStyle(\s+.+)*?\s+w:val=""(?<header>\w+)""(\s+.+)*?\s*\/*>");

            textStream.Seek(0, SeekOrigin.Begin);
            var body = CurrentDocument.MainDocumentPart.Document.Body;
            var start = body.OfType<Paragraph>().FirstOrDefault(x => x.InnerText == "ببمتنبب");
            if (start is not null)
            {
                using (var remplate = WordprocessingDocument.Open(textStream, true))
                {
                    // The copies must run before any insertion, because ChangeIds reads the maps
                    // they fill.
                    CopyDiagrams(remplate);
                    CopyImages(remplate);
                    CopyEmbeds(remplate);

                    if (remplate.MainDocumentPart.NumberingDefinitionsPart is not null)
                    {
                        // The letter's numbering definitions are fully replaced by the source's,
                        // so that list ids in the inserted paragraphs resolve. A letter without a
                        // numbering part gets one.
                        if (CurrentDocument.MainDocumentPart.NumberingDefinitionsPart is null)
                        {
                            CurrentDocument.MainDocumentPart.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering();
                        }
                        CurrentDocument.MainDocumentPart.NumberingDefinitionsPart.RootElement.InnerXml = remplate.MainDocumentPart.NumberingDefinitionsPart.RootElement.InnerXml;
                    }
                    IEnumerable<Style> remplateStyles = null;
                    if (remplate.MainDocumentPart.StyleDefinitionsPart is not null)
                    {
                        remplateStyles = remplate.MainDocumentPart.StyleDefinitionsPart.Styles.OfType<Style>();
                    }
                    // Only paragraphs and tables are copied; section properties and other body
                    // children of the source are left behind.
                    var childes = remplate.MainDocumentPart.Document.Body.ChildElements.Where(x => x is Paragraph || x is Table).ToList();
                    OpenXmlElement lastAdded = start;
                    foreach (var element in childes)
                    {
                        // Each clone goes after the previous one, so source P1, T1, P2 lands as
                        // marker, P1, T1, P2, and the marker is removed afterwards.
                        lastAdded = lastAdded.InsertAfterSelf(element.CloneNode(true));

                        if (remplateStyles is not null)
                        {
                            // Style ids are read from the original source element, whose XML still
                            // carries source ids.
                            foreach (Match match in regex.Matches(element.InnerXml))
                            {
                                string styleId = match.Groups["header"].Value;
                                var style = remplateStyles.FirstOrDefault(x => x.StyleId.Value == styleId);
                                if (style is not null)
                                {
                                    styles.Add(style);
                                }
                            }

                        }
                        // Ids are rewritten in the inserted clone, one map after another.
                        ChangeIds(lastAdded, DiagramDic);
                        ChangeIds(lastAdded, PictureDic);
                        ChangeIds(lastAdded, EmbedDic);

                    }
                    start.Remove();
                    if (remplateStyles is not null)
                    {
                        // The bound is taken before the loop, so it runs once per style collected
                        // from the text, adding the linked and based-on styles of each.
                        var count = styles.Count();
                        for (var i = 0; i < count; i++)
                        {
                            var style = styles.ElementAt(i);
                            if (style.LinkedStyle != null)
                            {
                                var link = style.LinkedStyle.Val;
                                var lStyle = remplateStyles.FirstOrDefault(x => x.StyleId.Value == link.Value);
                                if (lStyle != null)
                                {
                                    styles.Add(lStyle);
                                }
                            }
                            if (style.BasedOn != null)
                            {
                                var link = style.BasedOn.Val;
                                var lStyle = remplateStyles.FirstOrDefault(x => x.StyleId.Value == link.Value);
                                if (lStyle != null)
                                {
                                    styles.Add(lStyle);
                                }
                            }
                        }
                        if (CurrentDocument.MainDocumentPart.StyleDefinitionsPart is null)
                        {
                            CurrentDocument.MainDocumentPart.AddNewPart<StyleDefinitionsPart>().Styles = new Styles();
                        }
                        // Every source style is then copied, used or not. A letter style with the
                        // same id takes the source style's content but keeps its own attributes,
                        // and a new id is appended.
                        var docStyles = CurrentDocument.MainDocumentPart.StyleDefinitionsPart.Styles.OfType<Style>();
                        // The letter's Normal style is overwritten only when Normal was collected,
                        // whether referenced by the text or reached through a linked or based-on
                        // style.
                        var any = styles.Any(x => x.StyleId.Value == "Normal");
                        foreach (var style in remplateStyles)
                        {
                            Style docStyle = docStyles.FirstOrDefault(x => x.StyleId.Value == style.StyleId.Value);
                            if (docStyle is not null)
                            {
                                if (docStyle.StyleId.Value != "Normal" || any)
                                {

                                    docStyle.InnerXml = style.InnerXml;
                                }
                            }
                            else
                            {
                                CurrentDocument.MainDocumentPart.StyleDefinitionsPart.RootElement.Append(style.CloneNode(true));
                            }
                        }
                    }
                    if (remplate.MainDocumentPart.FontTablePart is not null)
                    {
                        if (CurrentDocument.MainDocumentPart.FontTablePart is null)
                        {
                            CurrentDocument.MainDocumentPart.AddNewPart<FontTablePart>().Fonts = new Fonts();
                        }
                        Fonts destFonts = CurrentDocument.MainDocumentPart.FontTablePart.Fonts;
                        Fonts sourceFonts = remplate.MainDocumentPart.FontTablePart.Fonts;
                        // Evaluated lazily, so fonts appended in this loop count as present and a
                        // repeated source name is added once. Fonts already in the letter are
                        // kept.
                        var fontNames = destFonts.Select(x => (x as Font).Name.Value);
                        foreach (Font font in sourceFonts)
                        {
                            if (!fontNames.Contains(font.Name.Value))
                                destFonts.Append(font.CloneNode(true));

                        }
                    }
                    // Footnotes are copied last, while the source document is still open.
                    CopyFootnotes(remplate);
                }
            }
        }

        /// <summary>
        /// Replaces each old id with its new one, quotes included, across the element's XML text,
        /// so "rId1" does not hit "rId10"; for example, "rId3" becomes "rId12". Any attribute value
        /// equal to an old id is rewritten, and each assignment reparses the element's children.
        /// </summary>
        private void ChangeIds(OpenXmlElement elemet, Dictionary<string, string> replaceDic)
        {
            foreach (var item in replaceDic)
            {
                elemet.InnerXml = elemet.InnerXml.Replace($"\"{item.Key}\"", $"\"{item.Value}\"");
            }
        }
    }
}
