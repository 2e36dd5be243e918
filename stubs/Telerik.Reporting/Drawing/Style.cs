// Stand-in for Telerik Reporting: the style model (Style with font, borders, padding, colours and
// alignment; StyleRule and its selectors; page settings), written from the project's callers.
// Plain holders of the values a report's designer code sets; a value left null is not set here.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Telerik.Reporting.Drawing
{
    public enum BorderType
    {
        Solid,
        Dashed
    }

    public enum HorizontalAlign
    {
        Left,
        Center,
        Right
    }

    public enum VerticalAlign
    {
        Middle
    }

    /// <summary>How a report item or a style rule looks.</summary>
    public class Style
    {
        public Font Font { get; } = new Font();

        public BorderStyle BorderStyle { get; } = new BorderStyle();

        public BorderWidth BorderWidth { get; } = new BorderWidth();

        public Padding Padding { get; } = new Padding();

        /// <summary>Text colour; Color.Empty when not set.</summary>
        public System.Drawing.Color Color { get; set; }

        /// <summary>Background colour; Color.Empty when not set.</summary>
        public System.Drawing.Color BackgroundColor { get; set; }

        public HorizontalAlign? TextAlign { get; set; }

        public VerticalAlign? VerticalAlign { get; set; }
    }

    public class Font
    {
        public string Name { get; set; }

        public Unit? Size { get; set; }

        public bool? Bold { get; set; }
    }

    /// <summary>Border line type, for all sides (Default) or one side.</summary>
    public class BorderStyle
    {
        public BorderType? Default { get; set; }

        public BorderType? Left { get; set; }

        public BorderType? Right { get; set; }

        public BorderType? Top { get; set; }

        public BorderType? Bottom { get; set; }
    }

    public class BorderWidth
    {
        public Unit? Default { get; set; }
    }

    public class Padding
    {
        public Unit? Left { get; set; }

        public Unit? Right { get; set; }

        public Unit? Top { get; set; }

        public Unit? Bottom { get; set; }
    }

    /// <summary>A style that applies to the report items its selectors pick.</summary>
    public class StyleRule
    {
        public Style Style { get; } = new Style();

        public List<ISelector> Selectors { get; } = new List<ISelector>();
    }

    /// <summary>Picks report items for a style rule.</summary>
    public interface ISelector
    {
    }

    /// <summary>Picks the items of a type (and of types derived from it).</summary>
    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    /// <summary>Picks the items whose StyleName is the given name.</summary>
    public class StyleSelector : ISelector
    {
        public StyleSelector(string styleName)
        {
            StyleName = styleName;
        }

        public string StyleName { get; }
    }

    /// <summary>Paper and margins of a report's pages.</summary>
    public class PageSettings
    {
        public MarginsU Margins { get; set; }

        public PaperKind PaperKind { get; set; }

        /// <summary>The size of the paper of PaperKind, in millimetres.</summary>
        public SizeU PaperSize
        {
            get
            {
                switch (PaperKind)
                {
                    case PaperKind.A3:
                        return new SizeU(Unit.Mm(297), Unit.Mm(420));
                    case PaperKind.A4:
                        return new SizeU(Unit.Mm(210), Unit.Mm(297));
                    case PaperKind.A5:
                        return new SizeU(Unit.Mm(148), Unit.Mm(210));
                    case PaperKind.Letter:
                        return new SizeU(Unit.Mm(215.9), Unit.Mm(279.4));
                    case PaperKind.Legal:
                        return new SizeU(Unit.Mm(215.9), Unit.Mm(355.6));
                    default:
                        throw new NotSupportedException(
                            "The paper size of PaperKind." + PaperKind + " is not known to this stand-in.");
                }
            }
        }
    }
}
