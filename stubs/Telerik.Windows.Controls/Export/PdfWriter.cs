// Stand-in for Telerik UI for WPF, written from the project's callers: a minimal PDF 1.4 file
// writer: one compressed content stream of drawing operators per page, no fonts (text is drawn
// as outlines by PdfExport).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Telerik.Windows.Controls.GridView
{
    internal sealed class PdfWriter
    {
        private readonly List<string> pages = new List<string>();

        internal PdfWriter(double pageWidth, double pageHeight)
        {
            PageWidth = pageWidth;
            PageHeight = pageHeight;
        }

        internal double PageWidth { get; }

        internal double PageHeight { get; }

        internal static string Number(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds a page drawn by the given content stream operators.
        /// </summary>
        internal void AddPage(string content)
        {
            pages.Add(content);
        }

        internal void Save(Stream output)
        {
            var offsets = new List<long>();
            var file = new MemoryStream();
            Write(file, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");

            void StartObject()
            {
                offsets.Add(file.Position);
                Write(file, offsets.Count + " 0 obj\n");
            }

            StartObject();
            Write(file, "<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
            StartObject();
            var kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                kids.Append(3 + 2 * i).Append(" 0 R ");
            }
            Write(file, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>\nendobj\n");

            for (int i = 0; i < pages.Count; i++)
            {
                StartObject();
                Write(file, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Number(PageWidth) + " " + Number(PageHeight)
                    + "] /Resources << >> /Contents " + (4 + 2 * i) + " 0 R >>\nendobj\n");
                byte[] data = Compress(Encoding.ASCII.GetBytes(pages[i]));
                StartObject();
                Write(file, "<< /Length " + data.Length + " /Filter /FlateDecode >>\nstream\n");
                file.Write(data, 0, data.Length);
                Write(file, "\nendstream\nendobj\n");
            }

            long xref = file.Position;
            var table = new StringBuilder();
            table.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in offsets)
            {
                table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            table.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n")
                .Append(xref).Append("\n%%EOF\n");
            Write(file, table.ToString());
            file.Position = 0;
            file.CopyTo(output);
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// zlib format (as FlateDecode reads it): header, deflate data, Adler-32 checksum.
        /// </summary>
        private static byte[] Compress(byte[] data)
        {
            var result = new MemoryStream();
            result.WriteByte(0x78);
            result.WriteByte(0x9C);
            using (var deflate = new DeflateStream(result, CompressionMode.Compress, true))
            {
                deflate.Write(data, 0, data.Length);
            }
            uint a = 1, b = 0;
            foreach (byte value in data)
            {
                a = (a + value) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = (b << 16) | a;
            result.WriteByte((byte)(adler >> 24));
            result.WriteByte((byte)(adler >> 16));
            result.WriteByte((byte)(adler >> 8));
            result.WriteByte((byte)adler);
            return result.ToArray();
        }
    }
}
