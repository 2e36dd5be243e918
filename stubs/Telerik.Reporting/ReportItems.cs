// Stand-in for Telerik Reporting: report items (TextBox, PictureBox, Panel, DetailSection) and
// bindings, written from the project's callers; plain holders of the values the designer code sets.
using System.Collections.Generic;
using System.Globalization;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public enum DockingStyle
    {
        Top
    }

    public enum ImageSizeMode
    {
        ScaleProportional
    }

    /// <summary>Anything placed in a report: an item, a section or the report itself.</summary>
    public abstract class ReportItemBase
    {
        public string Name { get; set; }

        public Style Style { get; } = new Style();
    }

    /// <summary>An item with a place and a size in its container.</summary>
    public abstract class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; }

        public SizeU Size { get; set; }

        /// <summary>The edge of the container the item is docked to; null when not docked.</summary>
        public DockingStyle? Docking { get; set; }

        public bool KeepTogether { get; set; } = true;

        /// <summary>The name a StyleSelector picks the item by.</summary>
        public string StyleName { get; set; }

        public List<Binding> Bindings { get; } = new List<Binding>();
    }

    /// <summary>Sets a property of an item from an expression, e.g. "Visible" from "= ...".</summary>
    public class Binding
    {
        public Binding(string propertyPath, string expression)
        {
            PropertyPath = propertyPath;
            Expression = expression;
        }

        public string PropertyPath { get; }

        public string Expression { get; }
    }

    /// <summary>An item that shows text.</summary>
    public abstract class TextItemBase : ReportItem
    {
        /// <summary>Literal text, or an expression starting with "=".</summary>
        public string Value { get; set; }
    }

    public class TextBox : TextItemBase
    {
        public bool CanGrow { get; set; } = true;

        public bool TextWrap { get; set; } = true;

        /// <summary>Format string for the value, e.g. "{0:N0}".</summary>
        public string Format { get; set; }

        public CultureInfo Culture { get; set; }

        /// <summary>Text rotation, in degrees.</summary>
        public double Angle { get; set; }
    }

    public class HtmlTextBox : TextItemBase
    {
    }

    public class PictureBox : ReportItem
    {
        /// <summary>The picture (e.g. an image) or an expression giving it.</summary>
        public object Value { get; set; }

        public string MimeType { get; set; }

        /// <summary>How the picture fits the box; null when not given.</summary>
        public ImageSizeMode? Sizing { get; set; }
    }

    /// <summary>A container of items.</summary>
    public class Panel : ReportItem
    {
        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }

    /// <summary>The section repeated for each row of the report's data.</summary>
    public class DetailSection : ReportItemBase
    {
        public Unit Height { get; set; }

        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }
}
