// Stand-in for Telerik UI for WPF, written from the project's callers: lays a grid's exported rows
// out as a table on A4 landscape pages. WPF shapes each cell's text (Persian included) and its
// glyph outlines are written as filled paths, so the PDF needs no embedded font.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    internal static class PdfExport
    {
        private const double PageWidth = 842;
        private const double PageHeight = 595;
        private const double Margin = 30;
        private const double RowHeight = 16;
        private const double Padding = 4;
        private const double FontSize = 8;
        private const double MaxColumnWidth = 250;

        internal static void Write(Stream stream, ExportTable table, FlowDirection flow)
        {
            var regular = new Typeface(new FontFamily("Tahoma"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            var bold = new Typeface(new FontFamily("Tahoma"), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
            double[] widths = ColumnWidths(table, regular, bold, flow);
            int rowsPerPage = Math.Max(1, (int)((PageHeight - 2 * Margin) / RowHeight) - 1);

            var writer = new PdfWriter(PageWidth, PageHeight);
            int start = 0;
            do
            {
                var content = new StringBuilder();
                double top = Margin;
                DrawRow(content, table.Headers, widths, top, bold, flow, true);
                foreach (string[] texts in table.Texts.Skip(start).Take(rowsPerPage))
                {
                    top += RowHeight;
                    DrawRow(content, texts, widths, top, regular, flow, false);
                }
                writer.AddPage(content.ToString());
                start += rowsPerPage;
            }
            while (start < table.Texts.Count);
            writer.Save(stream);
        }

        /// <summary>
        /// Each column as wide as its widest text (of the first rows), narrowed together to fit
        /// the page.
        /// </summary>
        private static double[] ColumnWidths(ExportTable table, Typeface regular, Typeface bold, FlowDirection flow)
        {
            var widths = new double[table.Headers.Length];
            for (int i = 0; i < widths.Length; i++)
            {
                double widest = Measure(table.Headers[i], bold, flow);
                foreach (string[] texts in table.Texts.Take(300))
                {
                    widest = Math.Max(widest, Measure(texts[i], regular, flow));
                }
                widths[i] = Math.Min(MaxColumnWidth, widest + 2 * Padding);
            }
            double total = widths.Sum();
            double available = PageWidth - 2 * Margin;
            if (total > available)
            {
                for (int i = 0; i < widths.Length; i++)
                {
                    widths[i] *= available / total;
                }
            }
            return widths;
        }

        private static double Measure(string text, Typeface typeface, FlowDirection flow)
        {
            return string.IsNullOrEmpty(text) ? 0 : CreateText(text, typeface, flow, double.NaN).WidthIncludingTrailingWhitespace;
        }

        private static FormattedText CreateText(string text, Typeface typeface, FlowDirection flow, double maxWidth)
        {
            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, flow, typeface, FontSize, Brushes.Black, 1.0);
            if (!double.IsNaN(maxWidth))
            {
                formatted.MaxTextWidth = Math.Max(1, maxWidth);
                formatted.MaxLineCount = 1;
                formatted.Trimming = TextTrimming.CharacterEllipsis;
            }
            return formatted;
        }

        private static void DrawRow(StringBuilder content, string[] texts, double[] widths, double top, Typeface typeface, FlowDirection flow, bool isHeader)
        {
            bool rightToLeft = flow == FlowDirection.RightToLeft;
            double x = rightToLeft ? PageWidth - Margin : Margin;
            for (int i = 0; i < widths.Length; i++)
            {
                double left = rightToLeft ? x - widths[i] : x;
                string box = PdfWriter.Number(left) + " " + PdfWriter.Number(PageHeight - top - RowHeight) + " "
                    + PdfWriter.Number(widths[i]) + " " + PdfWriter.Number(RowHeight) + " re";
                if (isHeader)
                {
                    content.Append("0.9 g ").Append(box).Append(" f\n");
                }
                content.Append("0.6 G 0.5 w ").Append(box).Append(" S\n0 g\n");
                DrawText(content, texts[i], typeface, flow, left, top, widths[i]);
                x = rightToLeft ? left : left + widths[i];
            }
        }

        /// <summary>
        /// Fills the outlines of the text, aligned to the cell's start side (right for
        /// right-to-left).
        /// </summary>
        private static void DrawText(StringBuilder content, string text, Typeface typeface, FlowDirection flow, double left, double top, double width)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            FormattedText formatted = CreateText(text, typeface, flow, width - 2 * Padding);
            PathGeometry path = PathGeometry.CreateFromGeometry(formatted.BuildGeometry(new Point(0, 0)));
            if (path.Figures.Count == 0)
            {
                return;
            }
            Rect bounds = path.Bounds;
            double dx = flow == FlowDirection.RightToLeft ? left + width - Padding - bounds.Right : left + Padding - bounds.Left;
            double dy = top + (RowHeight - formatted.Height) / 2;

            string P(Point p) => PdfWriter.Number(p.X + dx) + " " + PdfWriter.Number(PageHeight - (p.Y + dy));

            foreach (PathFigure figure in path.Figures)
            {
                Point current = figure.StartPoint;
                content.Append(P(current)).Append(" m\n");
                foreach (PathSegment segment in figure.Segments)
                {
                    switch (segment)
                    {
                        case LineSegment line:
                            current = line.Point;
                            content.Append(P(current)).Append(" l\n");
                            break;
                        case PolyLineSegment lines:
                            foreach (Point point in lines.Points)
                            {
                                current = point;
                                content.Append(P(current)).Append(" l\n");
                            }
                            break;
                        case BezierSegment curve:
                            content.Append(P(curve.Point1)).Append(' ').Append(P(curve.Point2)).Append(' ').Append(P(curve.Point3)).Append(" c\n");
                            current = curve.Point3;
                            break;
                        case PolyBezierSegment curves:
                            for (int i = 0; i + 2 < curves.Points.Count; i += 3)
                            {
                                content.Append(P(curves.Points[i])).Append(' ').Append(P(curves.Points[i + 1])).Append(' ').Append(P(curves.Points[i + 2])).Append(" c\n");
                                current = curves.Points[i + 2];
                            }
                            break;
                        case QuadraticBezierSegment quadratic:
                            current = AppendQuadratic(content, P, current, quadratic.Point1, quadratic.Point2);
                            break;
                        case PolyQuadraticBezierSegment quadratics:
                            for (int i = 0; i + 1 < quadratics.Points.Count; i += 2)
                            {
                                current = AppendQuadratic(content, P, current, quadratics.Points[i], quadratics.Points[i + 1]);
                            }
                            break;
                        case ArcSegment arc:
                            current = arc.Point;
                            content.Append(P(current)).Append(" l\n");
                            break;
                    }
                }
                if (figure.IsClosed)
                {
                    content.Append("h\n");
                }
            }
            content.Append(path.FillRule == FillRule.EvenOdd ? "f*\n" : "f\n");
        }

        /// <summary>
        /// A quadratic curve as the cubic PDF draws.
        /// </summary>
        private static Point AppendQuadratic(StringBuilder content, Func<Point, string> p, Point start, Point control, Point end)
        {
            var c1 = new Point(start.X + 2.0 / 3 * (control.X - start.X), start.Y + 2.0 / 3 * (control.Y - start.Y));
            var c2 = new Point(end.X + 2.0 / 3 * (control.X - end.X), end.Y + 2.0 / 3 * (control.Y - end.Y));
            content.Append(p(c1)).Append(' ').Append(p(c2)).Append(' ').Append(p(end)).Append(" c\n");
            return end;
        }
    }
}
