using OMEGA.PdfSigner;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.IO;

namespace Salary.Classes.Letters
{
    /// <summary>
    /// عملیات روی فایل‌های PDF: زمینه (سربرگ، امضا، پیش‌نمایش) و مهر دیجیتال شرکت
    /// </summary>
    public static class PdfOperator
    {
        /// <summary>
        /// Draws the background under every page of the PDF and returns the result as a new stream
        /// positioned at its start. The background is a PDF (its first page is used) or an image
        /// (PNG, JPEG, BMP); either is stretched over the whole page. Neither input is closed.
        /// </summary>
        public static Stream AppendBackground(Stream background, Stream pdf)
        {
            var document = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify);
            var output = new MemoryStream();
            using (var backgroundData = new MemoryStream())
            {
                background.CopyTo(backgroundData);
                backgroundData.Seek(0, SeekOrigin.Begin);
                using (XImage image = IsPdf(backgroundData) ? XPdfForm.FromStream(backgroundData) : XImage.FromStream(backgroundData))
                {
                    foreach (PdfPage page in document.Pages)
                    {
                        // Prepend puts the background before the page's own content, so the page
                        // is drawn over it.
                        using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Prepend))
                        {
                            gfx.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
                        }
                    }
                    document.Save(output, false);
                }
            }
            output.Seek(0, SeekOrigin.Begin);
            return output;
        }

        /// <summary>
        /// Signs the whole PDF in place with the current company's certificate (its digital
        /// stamp) through the PDF signer; the stream is read from its start and, on success,
        /// rewritten with the signed document. NotFound when the company has no certificate or it
        /// can't be opened with its password, Expired when it is out of date; in both cases the
        /// stream keeps its document.
        /// </summary>
        public static SignResult Encrypt(Stream pdf)
        {
            var company = User.CurrentCompany;
            if (company?.Certificate == null || company.Certificate.Length == 0)
                return SignResult.NotFound;

            using (var pfx = new MemoryStream(company.Certificate))
            using (var signed = new MemoryStream())
            {
                var result = new Signer().WithPfx(pdf, signed, pfx, company.CertificatePassword, true);
                if (result == SignResult.Success)
                {
                    pdf.SetLength(0);
                    signed.Seek(0, SeekOrigin.Begin);
                    signed.CopyTo(pdf);
                }
                return result;
            }
        }

        /// <summary>
        /// A PDF file starts with "%PDF"; the stream is put back where it was.
        /// </summary>
        static bool IsPdf(Stream stream)
        {
            var position = stream.Position;
            var header = new byte[4];
            var read = stream.Read(header, 0, 4);
            stream.Seek(position, SeekOrigin.Begin);
            return read == 4 && header[0] == '%' && header[1] == 'P' && header[2] == 'D' && header[3] == 'F';
        }
    }
}
