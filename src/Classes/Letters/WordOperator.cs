using Salary.Models;
using Salary.Models.Letters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Salary.Classes.Letters
{
    /// <summary>
    /// Makes a letter's Word document from its cover template and turns it into PDF. The template
    /// holds the marker paragraphs OpenXML and MSWord look for (ببمتنبب for the text,
    /// ببرونوشتتیتربب/ببرونوشتمتنبب for the copy list), the drawings named sign, stamp, sign-png,
    /// stamp-png and sign1, sign2... for the signatures, the letter's MERGEFIELDs, and the field
    /// markers below, which are replaced as text. The document is made with OpenXML, or with
    /// Microsoft Word when asked; a PDF is made only by Word.
    /// </summary>
    public class WordOperator : IDisposable
    {
        public const string LetterNoMarker = "ببشمارهبب";
        public const string DateMarker = "ببتاریخبب";
        public const string AttachmentMarker = "ببپیوستبب";
        public const string SubjectMarker = "ببموضوعبب";
        public const string RecepiantNameMarker = "ببگیرندهبب";
        public const string RecepiantTitleMarker = "ببسمتگیرندهبب";
        public const string SignerNameMarker = "ببامضاکنندهبب";
        public const string SignerTitleMarker = "ببسمتامضاکنندهبب";

        /// <summary>
        /// The document MakeDocument made (the caller's template stream).
        /// </summary>
        private Stream Document;
        private MSWord Word;
        /// <summary>
        /// The document open in Word, waiting for ConvertToPdf.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document WordDocument;

        /// <summary>
        /// Fills the template in place: the text is put at its marker, then the copy list, the
        /// letter's fields, the merge variables and the signature and stamp images. Persian
        /// numbers apply to the letter number and date. The letterhead is not part of the document:
        /// it is laid under the PDF afterwards (PdfOperator.AppendBackground). With useWord the
        /// text, copy list, fields and variables are done by Word (the images still by OpenXML,
        /// Word has no step for them) and the result is read back into the template stream.
        /// </summary>
        public void MakeDocument(Stream template, byte[] text, WordFile wordFile, bool showBackground, bool persianNumbers,
            ICollection<MergeList> mergeLists, bool useWord, bool showCopy, string copy, bool useSVG, bool isPreview)
        {
            Document = template;
            template.Seek(0, SeekOrigin.Begin);
            var openXml = new OpenXML();
            openXml.Open(template, wordFile);
            using (openXml)
            {
                if (!useWord)
                {
                    if (text != null)
                    {
                        using (var textStream = new MemoryStream())
                        {
                            textStream.Write(text, 0, text.Length);
                            openXml.ReplaceMainText(textStream);
                        }
                    }
                    openXml.ReplaceCopyOfLetterText(showCopy, copy);
                    // The values are written as regular expression replacements, where "$" is
                    // special.
                    openXml.SearchAndReplace(Replacements(wordFile, persianNumbers).ToDictionary(x => x.Key, x => (x.Value ?? string.Empty).Replace("$", "$$")));
                    if (mergeLists != null)
                        openXml.MailMerge(mergeLists);
                }
                openXml.ChangeSignAndStamp(useSVG, isPreview);
            }
            if (useWord)
            {
                var templateFile = WriteTempFile(template);
                var textFile = WriteTempFile(text);
                var merges = new Dictionary<string, string>();
                if (mergeLists != null)
                {
                    foreach (var item in mergeLists.Where(x => x.Title != null))
                        merges[item.Title] = item.Value;
                }
                Word = Word ?? new MSWord();
                Check(Word.Make(textFile, templateFile, merges, Replacements(wordFile, persianNumbers), showCopy, copy, out WordDocument));
                WordDocument.Save();
                template.SetLength(0);
                // Word still holds the file open.
                using (var file = new FileStream(templateFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    file.CopyTo(template);
                }
            }
            template.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes the PDF of the made document, or of the rough document when one is given, to
        /// output. Only Word makes a PDF: without it this throws, and the caller shows the message.
        /// </summary>
        public void ConvertToPdf(Stream output, bool useWord, byte[] rough)
        {
            if (!useWord)
                throw new NotSupportedException("ساخت PDF نامه فقط با Microsoft Word ممکن است");
            Word = Word ?? new MSWord();
            if (rough != null || WordDocument == null)
            {
                var file = rough != null ? WriteTempFile(rough) : WriteTempFile(Document);
                Check(Word.MakeRough(file, out WordDocument));
            }
            var document = WordDocument;
            WordDocument = null;
            Check(Word.SavePdfAndClose(document, out string pdfFileName));
            using (var pdf = File.OpenRead(pdfFileName))
            {
                pdf.CopyTo(output);
            }
            File.Delete(pdfFileName);
            Word.DeleteFiles();
        }

        /// <summary>
        /// The variables (MERGEFIELDs) of a Word document. A field named "Amount:money" gives the
        /// title Amount with the type money; the values are empty.
        /// </summary>
        public static List<MergeList> GetMailMerges(Stream document)
        {
            var openXml = new OpenXML();
            openXml.Open(document, null);
            using (openXml)
            {
                return openXml.GetMailMerges().Select(x =>
                {
                    var parts = x.Split(':');
                    return new MergeList { Title = parts[0], Type = parts.Length > 1 ? parts[1] : null };
                }).ToList();
            }
        }

        /// <summary>
        /// The letter's fields by their marker in the template.
        /// </summary>
        private static Dictionary<string, string> Replacements(WordFile wordFile, bool persianNumbers)
        {
            var letterNo = wordFile.letterId.ToString();
            var date = DatabaseOperator.Date2Persian(wordFile.Date);
            if (persianNumbers)
            {
                letterNo = DatabaseOperator.ConvertNumbersToPersian(letterNo);
                date = DatabaseOperator.ConvertNumbersToPersian(date);
            }
            return new Dictionary<string, string>
            {
                { LetterNoMarker, letterNo },
                { DateMarker, date },
                { AttachmentMarker, wordFile.Attachment },
                { SubjectMarker, wordFile.Subject },
                { RecepiantNameMarker, wordFile.RecepiantName },
                { RecepiantTitleMarker, wordFile.RecepiantTitle },
                { SignerNameMarker, wordFile.SingerName },
                { SignerTitleMarker, wordFile.SignerTitle },
            };
        }

        private static string WriteTempFile(Stream stream)
        {
            var fileName = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.docx");
            stream.Seek(0, SeekOrigin.Begin);
            using (var file = File.Create(fileName))
            {
                stream.CopyTo(file);
            }
            return fileName;
        }

        private static string WriteTempFile(byte[] data)
        {
            var fileName = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.docx");
            File.WriteAllBytes(fileName, data);
            return fileName;
        }

        private static void Check(MSWordReturn result)
        {
            if (result.Code != ExitCode.Success)
                throw new Exception(result.Message);
        }

        public void Dispose()
        {
            Word?.Dispose();
        }
    }
}
