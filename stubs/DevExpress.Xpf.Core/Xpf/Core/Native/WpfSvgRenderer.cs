// Stand-in for DevExpress WPF: WpfSvgRenderer, written from the project's callers; draws a small
// subset of SVG for real (path, rect, circle, ellipse, polygon and polyline with a fill or stroke
// colour given as an attribute or in style; no transforms, gradients or viewBox) into a WPF
// DrawingImage. A file that cannot be read, such as one in the vendor's image library, gives no
// image (null).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace DevExpress.Xpf.Core.Native
{
    public static class WpfSvgRenderer
    {
        /// <summary>
        /// The image of the SVG at uri (a pack, file or other URI WPF can read), or null when it
        /// cannot be read. The callers pass null for the five middle arguments and true for the
        /// last two, and show nothing of their meaning; the stand-in ignores them.
        /// </summary>
        public static ImageSource CreateImageSource(Uri uri, object unused2, object unused3, object unused4, object unused5,
            object unused6, bool unusedFlag7, bool unusedFlag8)
        {
            XDocument svg;
            try
            {
                using (Stream stream = Open(uri))
                {
                    svg = XDocument.Load(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }

            var drawing = new DrawingGroup();
            foreach (XElement element in svg.Descendants().Where(e => !e.Ancestors().Any(IsDefinition)))
            {
                Geometry geometry;
                try
                {
                    geometry = ToGeometry(element);
                }
                catch (FormatException)
                {
                    geometry = null;
                }
                if (geometry == null)
                {
                    continue;
                }
                Brush fill = ToBrush(Paint(element, "fill") ?? "black");
                Brush stroke = ToBrush(Paint(element, "stroke"));
                Pen pen = stroke == null ? null : new Pen(stroke, ToDouble(Paint(element, "stroke-width"), 1));
                if (fill != null || pen != null)
                {
                    drawing.Children.Add(new GeometryDrawing(fill, pen, geometry));
                }
            }
            if (drawing.Children.Count == 0)
            {
                return null;
            }
            var image = new DrawingImage(drawing);
            image.Freeze();
            return image;
        }

        private static Stream Open(Uri uri)
        {
            if (uri.IsAbsoluteUri && uri.Scheme == "pack")
            {
                return Application.GetResourceStream(uri).Stream;
            }
            if (uri.IsAbsoluteUri && uri.IsFile)
            {
                return File.OpenRead(uri.LocalPath);
            }
            throw new NotSupportedException("Only pack and file URIs are read.");
        }

        /// <summary>
        /// Elements that hold shapes drawn only by reference, which the stand-in does not draw.
        /// </summary>
        private static bool IsDefinition(XElement element)
        {
            string name = element.Name.LocalName;
            return name == "defs" || name == "clipPath" || name == "mask" || name == "symbol" || name == "pattern";
        }

        private static Geometry ToGeometry(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "path":
                    string data = (string)element.Attribute("d");
                    if (string.IsNullOrWhiteSpace(data))
                    {
                        return null;
                    }
                    string fillRule = Paint(element, "fill-rule") == "evenodd" ? "F0 " : "F1 ";
                    return Geometry.Parse(fillRule + data);
                case "rect":
                    return new RectangleGeometry(
                        new Rect(Number(element, "x"), Number(element, "y"), Number(element, "width"), Number(element, "height")),
                        Number(element, "rx"), Number(element, "ry"));
                case "circle":
                    double r = Number(element, "r");
                    return new EllipseGeometry(new Point(Number(element, "cx"), Number(element, "cy")), r, r);
                case "ellipse":
                    return new EllipseGeometry(new Point(Number(element, "cx"), Number(element, "cy")), Number(element, "rx"), Number(element, "ry"));
                case "polygon":
                case "polyline":
                    string points = (string)element.Attribute("points");
                    if (string.IsNullOrWhiteSpace(points))
                    {
                        return null;
                    }
                    return Geometry.Parse("M" + points + (element.Name.LocalName == "polygon" ? "Z" : string.Empty));
                default:
                    return null;
            }
        }

        /// <summary>
        /// A presentation value from the element's style attribute, else from its own attribute,
        /// else from the nearest ancestor (such as a g) that gives it.
        /// </summary>
        private static string Paint(XElement element, string name)
        {
            for (XElement current = element; current != null; current = current.Parent)
            {
                string style = (string)current.Attribute("style");
                if (style != null)
                {
                    string fromStyle = style.Split(';')
                        .Select(part => part.Split(new[] { ':' }, 2))
                        .Where(pair => pair.Length == 2 && pair[0].Trim() == name)
                        .Select(pair => pair[1].Trim())
                        .FirstOrDefault();
                    if (fromStyle != null)
                    {
                        return fromStyle;
                    }
                }
                string attribute = (string)current.Attribute(name);
                if (attribute != null)
                {
                    return attribute.Trim();
                }
            }
            return null;
        }

        private static Brush ToBrush(string value)
        {
            if (string.IsNullOrEmpty(value) || value == "none")
            {
                return null;
            }
            try
            {
                var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
                brush.Freeze();
                return brush;
            }
            catch (FormatException)
            {
                return Brushes.Black;
            }
        }

        private static double Number(XElement element, string name)
        {
            return ToDouble((string)element.Attribute(name), 0);
        }

        private static double ToDouble(string value, double fallback)
        {
            if (value == null)
            {
                return fallback;
            }
            string digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : fallback;
        }
    }
}
