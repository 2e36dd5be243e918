/*
 * Tests the program's letter code, reached through the program alias, against documents built in
 * memory with the OpenXML SDK. Small builders (P, R, Field, Table, Docx) assemble Word packages as
 * byte arrays. Stream turns those bytes into writable streams that WordOperator.MakeDocument fills
 * in place. ReadBody, or a reopened package, then reads the result back for the assertions.
 * Further tests cover variable discovery with GetMailMerges, PDF signing with a generated
 * certificate, and the MimeKit message and send result built for a letter. The signing and send
 * tests set the static ProgramUser.CurrentCompany, which stays set for later tests.
 */
extern alias program;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Arguments = program::Salary.Classes.Letters.Mail.Arguments;
using Attachmets = program::Salary.Classes.Letters.Mail.Attachmets;
using Company = program::Salary.tCompany;
using DatabaseOperator = program::Salary.Classes.DatabaseOperator;
using Email = program::Salary.Classes.Letters.Mail.Email;
using MergeList = program::Salary.Models.MergeList;
using PdfOperator = program::Salary.Classes.Letters.PdfOperator;
using PNumberTString = program::Salary.Classes.PNumberTString;
using ProgramUser = program::Salary.Classes.User;
using SignResult = OMEGA.PdfSigner.SignResult;
using WordFile = program::Salary.Models.Letters.WordFile;
using WordOperator = program::Salary.Classes.Letters.WordOperator;

namespace Salary.Tests
{
    /// <summary>
    /// The letter's Word document made from its cover template (OpenXML path), its variables, and
    /// the email built for a letter.
    /// </summary>
    public class LetterDocumentTests
    {
        /// <summary>
        /// Wraps the given runs or other inline elements in one paragraph; the paragraph's
        /// InnerText joins the text of all of them.
        /// </summary>
        private static Paragraph P(params OpenXmlElement[] runs) => new Paragraph(runs);

        /// <summary>
        /// A run holding one text node, the unit that markers and expected lines are built from.
        /// </summary>
        private static Run R(string text) => new Run(new Text(text));

        /// <summary>A MERGEFIELD as Word writes it: begin, code, separate, shown text, end.</summary>
        private static Run[] Field(string name) => new[]
        {
            new Run(new FieldChar { FieldCharType = FieldCharValues.Begin }),
            new Run(new FieldCode($" MERGEFIELD {name} \\* MERGEFORMAT ")),
            new Run(new FieldChar { FieldCharType = FieldCharValues.Separate }),
            R($"«{name}»"),
            new Run(new FieldChar { FieldCharType = FieldCharValues.End }),
        };

        /// <summary>
        /// Builds a one-row, one-cell table. Lines reads only top-level paragraphs, so text placed
        /// here stays out of Lines and has to be checked through body.Elements&lt;Table&gt;.
        /// </summary>
        private static Table Table(params OpenXmlElement[] cellContent) =>
            new Table(new TableRow(new TableCell(P(cellContent))));

        /// <summary>
        /// Returns the bytes of a complete package whose only part is a main document part holding
        /// the given body elements.
        /// </summary>
        private static byte[] Docx(params OpenXmlElement[] body)
        {
            using (var stream = new MemoryStream())
            {
                // This inner using has to end before ToArray, because the package is written to
                // the stream when the document is disposed.
                using (var document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
                {
                    document.AddMainDocumentPart().Document = new Document(new Body(body));
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Copies the bytes into an expandable MemoryStream rewound to 0. A MemoryStream built
        /// directly on a byte array cannot grow, and MakeDocument writes its result back into the
        /// template stream.
        /// </summary>
        private static MemoryStream Stream(byte[] data)
        {
            var stream = new MemoryStream();
            stream.Write(data, 0, data.Length);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Opens the package read-only and returns a deep clone of the body, which stays usable
        /// after the document is disposed at the end of the using block.
        /// </summary>
        private static Body ReadBody(Stream stream)
        {
            using (var document = WordprocessingDocument.Open(stream, false))
            {
                return (Body)document.MainDocumentPart.Document.Body.CloneNode(true);
            }
        }

        /// <summary>
        /// Only direct paragraph children are read, so table contents are skipped. Each entry is
        /// all the text of one paragraph, field codes included.
        /// </summary>
        private static string[] Lines(Body body) => body.Elements<Paragraph>().Select(x => x.InnerText).ToArray();

        /// <summary>
        /// A fixed letter shared by the template tests. The '$1' in the subject has to come out
        /// exactly as written, as the first test's expected subject line shows.
        /// </summary>
        private static readonly WordFile Letter = new WordFile
        {
            letterId = 1042, Date = new DateTime(2024, 3, 5), Subject = "درخواست $1", RecepiantName = "علی رضایی",
            RecepiantTitle = "مدیر", SingerName = "مریم احمدی", SignerTitle = "مدیرعامل", Attachment = "ندارد"
        };

        /// <summary>
        /// In order: the letter number, date and subject markers, the body placeholder, a table
        /// with the Name field, the Amount field with the moneyword format, a field with no value,
        /// then the copy-list title and text markers.
        /// </summary>
        private static byte[] Template() => Docx(
            P(R(WordOperator.LetterNoMarker)),
            P(R(WordOperator.DateMarker)),
            P(R("موضوع: "), R(WordOperator.SubjectMarker)),
            P(R("ببمتنبب")),
            Table(Field("Name")),
            P(Field("Amount:moneyword")),
            P(Field("Unknown")),
            P(R("ببرونوشتتیتربب")),
            P(R("ببرونوشتمتنبب")));

        /// <summary>
        /// Runs MakeDocument on a fresh template with a text of one paragraph and one table and the
        /// values Name and Amount (1500), and returns the filled body. Only the Persian-number and
        /// copy-list switches vary between callers.
        /// </summary>
        private static Body Make(bool persianNumbers, bool showCopy, string copy)
        {
            var text = Docx(P(R("متن نامه")), Table(R("خانه جدول")));
            var merges = new List<MergeList> { new MergeList { Title = "Name", Value = "احمد" }, new MergeList { Title = "Amount", Value = "1500" } };
            using (var template = Stream(Template()))
            using (var word = new WordOperator())
            {
                // The template stream is both input and output: MakeDocument replaces its content,
                // so ReadBody reads that same stream afterwards.
                word.MakeDocument(template, text, Letter, true, persianNumbers, merges, false, showCopy, copy, true, false);
                return ReadBody(template);
            }
        }

        [Fact]
        public void MakeDocument_puts_the_text_fields_variables_and_copy_list_into_the_template()
        {
            // The copy list has an empty line between its two entries. The expected lines show
            // exactly two copy paragraphs, so the blank entry is dropped.
            var body = Make(true, true, "واحد مالی" + Environment.NewLine + Environment.NewLine + "بایگانی");

            // Traced: 1042 comes out in Persian digits, and the date is converted and then given
            // Persian digits. The body placeholder becomes the text's paragraph, and Amount 1500
            // with moneyword becomes num2str(1500). The Unknown field's line is its code plus its
            // shown text. The copy title marker becomes a heading followed by one line per entry.
            Assert.Equal(new[]
            {
                "۱۰۴۲", DatabaseOperator.ConvertNumbersToPersian(DatabaseOperator.Date2Persian(Letter.Date)), "موضوع: درخواست $1",
                "متن نامه", PNumberTString.num2str(1500), " MERGEFIELD Unknown \\* MERGEFORMAT «Unknown»", "رونوشت:", "واحد مالی", "بایگانی"
            }, Lines(body));
            // The text's table comes right after its paragraph; the template's table follows.
            var tables = body.Elements<Table>().ToArray();
            // The first table comes from the text; the second is the template's, whose Name field
            // now shows its value.
            Assert.Equal(new[] { "خانه جدول", "احمد" }, tables.Select(x => x.InnerText));
            var children = body.ChildElements.ToList();
            Assert.Equal(children.FindIndex(x => x.InnerText == "متن نامه") + 1, children.IndexOf(tables[0]));
            // A variable the letter has no value for stays a field.
            Assert.Single(body.Descendants<FieldCode>());
        }

        [Fact]
        public void MakeDocument_without_Persian_numbers_or_copy_list_leaves_digits_and_drops_the_copy_markers()
        {
            // With Persian numbers and the copy list both switched off, the same template gives
            // plain digits and no copy lines.
            var lines = Lines(Make(false, false, "بایگانی"));

            Assert.Equal("1042", lines[0]);
            // The date is still converted to the Persian calendar; only the digit conversion is
            // skipped.
            Assert.Equal(DatabaseOperator.Date2Persian(Letter.Date), lines[1]);
            // Both copy marker texts contain the checked word, so this also shows that neither
            // marker is left in place.
            Assert.DoesNotContain(lines, x => x.Contains("رونوشت") || x.Contains("بایگانی"));
            // A copy list that is switched on but null gives the same lines as one that is
            // switched off.
            Assert.Equal(lines, Lines(Make(false, true, null)));
        }

        [Fact]
        public void MakeDocument_brings_the_texts_parts_and_links_into_a_letter_without_them()
        {
            byte[] text;
            // Builds a text package whose content depends on parts the template lacks: footnotes,
            // numbering, styles, fonts, an external hyperlink and a chart part.
            using (var stream = new MemoryStream())
            {
                using (var document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
                {
                    var main = document.AddMainDocumentPart();
                    main.AddNewPart<FootnotesPart>().Footnotes = new Footnotes(new Footnote(P(R("پانویس"))) { Id = 1 });
                    main.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering(new AbstractNum { AbstractNumberId = 7 });
                    main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(new Style { StyleId = "Title" });
                    main.AddNewPart<FontTablePart>().Fonts = new Fonts(new Font { Name = "B Nazanin" });
                    // An external hyperlink relationship with a fixed id, which the Hyperlink
                    // element in the body refers to.
                    main.AddHyperlinkRelationship(new Uri("http://localhost/letter"), true, "rIdLink");
                    // A chart part under a fixed id; the raw drawing XML below points to it
                    // through c:chart r:id.
                    main.AddNewPart<DocumentFormat.OpenXml.Packaging.ChartPart>("rIdChart").ChartSpace = new DocumentFormat.OpenXml.Drawing.Charts.ChartSpace();
                    main.Document = new Document(new Body(P(new Hyperlink(R("پیوند")) { Id = "rIdLink" }),
                        P(new Run(new Drawing("<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\">" +
                            "<wp:extent cx=\"1\" cy=\"1\"/><wp:docPr id=\"2\" name=\"chart\"/><a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/chart\">" +
                            "<c:chart xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" r:id=\"rIdChart\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"/></a:graphicData></a:graphic></wp:inline></w:drawing>")))));
                }
                text = stream.ToArray();
            }
            // Template() has only a main part, so every part found after the call has to have come
            // from the text.
            var template = Stream(Template());

            using (var word = new WordOperator())
            {
                // Here no merge list and no copy list are given.
                word.MakeDocument(template, text, Letter, false, false, null, false, false, null, true, false);
            }

            using (var document = WordprocessingDocument.Open(template, false))
            {
                var main = document.MainDocumentPart;
                Assert.Equal("پانویس", main.FootnotesPart.Footnotes.InnerText);
                Assert.Equal("Title", main.StyleDefinitionsPart.Styles.GetFirstChild<Style>().StyleId.Value);
                Assert.Equal("B Nazanin", main.FontTablePart.Fonts.GetFirstChild<Font>().Name.Value);
                Assert.Equal(7, main.NumberingDefinitionsPart.Numbering.GetFirstChild<AbstractNum>().AbstractNumberId.Value);
                // The relationship is looked up by the id that is now in the document. The check
                // therefore holds even if MakeDocument gives the relationship a new id, as long as
                // that id resolves to the same URI.
                var link = main.HyperlinkRelationships.Single(x => x.Id == main.Document.Descendants<Hyperlink>().Single().Id);
                Assert.Equal(new Uri("http://localhost/letter"), link.Uri);
                // In the same way, the chart reference's id has to resolve to a ChartPart inside
                // the template.
                Assert.IsType<DocumentFormat.OpenXml.Packaging.ChartPart>(main.GetPartById(main.Document.Descendants<DocumentFormat.OpenXml.Drawing.Charts.ChartReference>().Single().Id));
            }
        }

        [Fact]
        public void Preview_signature_is_written_grey_at_its_size()
        {
            // Builds a template with a single image part under this id, plus a drawing that embeds
            // it at a 1 by 1 extent.
            const string embedId = "rIdSign";
            var template = new MemoryStream();
            using (var document = WordprocessingDocument.Create(template, WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                var image = main.AddImagePart(ImagePartType.Png, embedId);
                // The image part starts with 400 placeholder bytes, which MakeDocument has to
                // replace.
                image.FeedData(new MemoryStream(Encoding.UTF8.GetBytes(new string('x', 400))));
                main.Document = new Document(new Body(P(R("ببمتنبب")), P(new Run(new Drawing(
                    "<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\">" +
                    "<wp:extent cx=\"1\" cy=\"1\"/><wp:docPr id=\"1\" name=\"sign\"/><a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">" +
                    "<pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:nvPicPr><pic:cNvPr id=\"0\" name=\"sign\"/><pic:cNvPicPr/></pic:nvPicPr>" +
                    $"<pic:blipFill><a:blip r:embed=\"{embedId}\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"/></pic:blipFill>" +
                    "<pic:spPr><a:xfrm><a:ext cx=\"1\" cy=\"1\"/></a:xfrm></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing>")))));
            }
            // The fill appears in two forms, a style property and a fill attribute; the preview
            // turns both grey.
            var svg = "<svg><path style=\"fill:#1F5FA8\"/><rect fill=\"#000000\"/></svg>";
            // SignSize is 2.5 by 1, so the written extent has to keep a 2.5 to 1 ratio.
            var letter = new WordFile { SignSVG = Encoding.UTF8.GetBytes(svg), SignSize = new System.Windows.Size(2.5, 1) };

            using (var word = new WordOperator())
            {
                // The last argument is true here and false in every other MakeDocument call in
                // these tests.
                word.MakeDocument(template, Docx(P(R("متن"))), letter, false, false, null, false, false, null, true, true);
            }

            using (var document = WordprocessingDocument.Open(template, false))
            {
                var main = document.MainDocumentPart;
                using (var reader = new StreamReader(main.GetPartById(embedId).GetStream()))
                {
                    // Both colours become #B0B0B0, and the rest of the SVG text is unchanged.
                    Assert.Equal("<svg><path style=\"fill:#B0B0B0\"/><rect fill=\"#B0B0B0\"/></svg>", reader.ReadToEnd());
                }
                var extent = main.Document.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().Single();
                // 360276 times 2.5 is 900690, so width and height use the same scale and follow
                // SignSize.
                Assert.Equal((900690L, 360276L), (extent.Cx.Value, extent.Cy.Value));
            }
        }

        [Fact]
        public void GetMailMerges_lists_each_variable_once_with_its_format()
        {
            // Name appears twice, once inside a table, and Amount carries a format after its
            // colon.
            var document = Docx(P(Field("Name")), P(Field("Amount:money")), Table(Field("Name")), P(Field("sign")));

            var merges = WordOperator.GetMailMerges(Stream(document));

            // Each name is listed once, in order of first appearance. The text after a colon
            // becomes Type, and a name without a colon gets null.
            Assert.Equal(new[] { ("Name", null), ("Amount", "money"), ("sign", (string)null) }, merges.Select(x => (x.Title, x.Type)));
        }

        [Fact]
        public void Encrypt_signs_the_pdf_with_the_company_certificate_unless_it_has_expired()
        {
            // A one-page PDF saved by PdfSharp into a stream that stays open; its bytes are kept
            // for the comparison at the end.
            var pdf = new MemoryStream();
            var document = new PdfSharp.Pdf.PdfDocument();
            document.AddPage();
            document.Save(pdf, false);
            var unsigned = pdf.ToArray();

            // The company is static program state. A certificate valid for another year signs
            // successfully.
            ProgramUser.CurrentCompany = new Company { FormalName = "شرکت", Certificate = Pfx(DateTime.Now.AddYears(1)), CertificatePassword = "secret" };
            Assert.Equal(SignResult.Success, PdfOperator.Encrypt(pdf));
            // A PDF signature dictionary carries a /ByteRange entry, so finding one shows that a
            // signature was written into the same stream.
            Assert.Contains("/ByteRange", Encoding.ASCII.GetString(pdf.ToArray()));

            // The same company, now with a certificate that expired yesterday.
            ProgramUser.CurrentCompany.Certificate = Pfx(DateTime.Now.AddDays(-1));
            var expired = Stream(unsigned);
            Assert.Equal(SignResult.Expired, PdfOperator.Encrypt(expired));
            // With an expired certificate, the stream is left byte for byte as it was.
            Assert.Equal(unsigned, expired.ToArray());
        }

        /// <summary>A self-signed certificate with its key, valid until the given time.</summary>
        private static byte[] Pfx(DateTime notAfter)
        {
            // Generates a 2048-bit RSA key pair for the certificate and its private key entry.
            var keys = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
            keys.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new Org.BouncyCastle.Security.SecureRandom(), 2048));
            var pair = keys.GenerateKeyPair();
            var name = new Org.BouncyCastle.Asn1.X509.X509Name("CN=Company");
            var generator = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            generator.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.One);
            // Issuer and subject are the same name, so the certificate signs itself.
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            // The validity window ends at notAfter and starts two years earlier, so the expired
            // case differs only in that its end lies in the past.
            generator.SetNotBefore(notAfter.AddYears(-2));
            generator.SetNotAfter(notAfter);
            generator.SetPublicKey(pair.Public);
            var certificate = generator.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHRSA", pair.Private));
            var store = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
            // The key entry carries a chain made of just this certificate.
            store.SetKeyEntry("key", new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(pair.Private), new[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(certificate) });
            var pfx = new MemoryStream();
            // The store is saved with the same password the signing test sets as the company's
            // CertificatePassword.
            store.Save(pfx, "secret".ToCharArray(), new Org.BouncyCastle.Security.SecureRandom());
            return pfx.ToArray();
        }

        /// <summary>
        /// Arguments shared by the mail tests. The receiver name holds angle brackets to show HTML
        /// escaping, and Text is a full HTML page of which only the body content is expected in the
        /// message.
        /// </summary>
        private static Arguments MailArguments(params Attachmets[] attachments) => new Arguments
        {
            EmailSubject = "نامه شماره ۱۰۴۲", LetterSubject = "درخواست", RecieverName = "علی <رضایی>", RecieverTitle = "مدیر",
            Text = "<html><head></head><body><p>متن نامه</p></body></html>", SignerName = "مریم احمدی", SignerPostion = "مدیرعامل",
            HeaderImageUrl = "http://localhost/header.png", FooterImageUrl = "http://localhost/footer.png", Attachmets = attachments
        };

        [Fact]
        public void Mail_message_of_a_letter_carries_its_page_and_attachments()
        {
            // The PDF stream is positioned at its end before it is attached.
            var pdf = new MemoryStream(Encoding.ASCII.GetBytes("%PDF-letter"));
            pdf.Seek(0, SeekOrigin.End);
            // The company is passed straight to MakeMessage, whereas Send below takes no company
            // parameter.
            var company = new program::Salary.tCompany { EmailFromName = "شرکت", EmailFromAddress = "letters@example.com" };

            var message = Email.MakeMessage(new[] { "a@example.com", "b@example.com" }, MailArguments(new Attachmets { File = pdf, Name = "1042.pdf" }), company);

            // The sender comes from the company, and each recipient becomes one To mailbox in the
            // order given.
            Assert.Equal("letters@example.com", message.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, message.To.Mailboxes.Select(x => x.Address));
            Assert.Equal("نامه شماره ۱۰۴۲", message.Subject);
            var html = message.HtmlBody;
            Assert.Contains("<img src=\"http://localhost/header.png\"", html);
            Assert.Contains("<img src=\"http://localhost/footer.png\"", html);
            // The angle brackets in the receiver name come out escaped, and the name and title are
            // joined by a line break.
            Assert.Contains("علی &lt;رضایی&gt;<br>مدیر", html);
            // Only the body content of the Text page is kept, placed inside a div.
            Assert.Contains("<div><p>متن نامه</p></div>", html);
            Assert.Contains("مریم احمدی<br>مدیرعامل", html);
            var attachment = (MimeKit.MimePart)message.Attachments.Single();
            Assert.Equal("1042.pdf", attachment.FileName);
            using (var content = new MemoryStream())
            {
                // Decoding gives back every byte even though the stream was at its end, so the
                // content is read from position 0.
                attachment.Content.DecodeTo(content);
                Assert.Equal("%PDF-letter", Encoding.ASCII.GetString(content.ToArray()));
            }
            // The stream is left at its start, to be stored with the letter's report.
            Assert.Equal(0, pdf.Position);
        }

        [Fact]
        public async System.Threading.Tasks.Task Send_reports_a_bad_address_without_sending()
        {
            // Send takes no company, so the static current company is set before the call.
            program::Salary.Classes.User.CurrentCompany = new program::Salary.tCompany { EmailFromName = "شرکت", EmailFromAddress = "letters@example.com" };

            // An address that does not parse.
            var result = await Email.Send(new[] { "not an address" }, MailArguments());

            // The failure is reported in the result rather than thrown, and it carries a non-empty
            // message.
            Assert.False(result.Success);
            Assert.False(string.IsNullOrEmpty(result.Message));
        }
    }
}
