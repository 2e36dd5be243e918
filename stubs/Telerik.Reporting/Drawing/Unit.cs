// Stand-in for Telerik Reporting: Unit, SizeU, PointU and MarginsU, written from the project's
// callers; plain values of a measure (cm, mm or points) and of sizes, points and margins made of them.
using System.Globalization;

namespace Telerik.Reporting.Drawing
{
    /// <summary>A length: a number with its unit (cm, mm or pt).</summary>
    public readonly struct Unit
    {
        private readonly string symbol;

        private Unit(double value, string symbol)
        {
            Value = value;
            this.symbol = symbol;
        }

        /// <summary>The number, in the unit the length was made with.</summary>
        public double Value { get; }

        public static Unit Cm(double value)
        {
            return new Unit(value, "cm");
        }

        public static Unit Mm(double value)
        {
            return new Unit(value, "mm");
        }

        public static Unit Point(double value)
        {
            return new Unit(value, "pt");
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + symbol;
        }
    }

    /// <summary>A width and a height.</summary>
    public readonly struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; }

        public Unit Height { get; }
    }

    /// <summary>A position: distance from the left and from the top.</summary>
    public readonly struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; }

        public Unit Y { get; }
    }

    /// <summary>Page margins, given as left, right, top, bottom.</summary>
    public readonly struct MarginsU
    {
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Unit Left { get; }

        public Unit Right { get; }

        public Unit Top { get; }

        public Unit Bottom { get; }
    }
}
