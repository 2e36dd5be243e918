// Stand-in for Telerik Reporting: CsvDataSource, written from the project's callers; a plain holder
// of delimited text and of how it is split into records and fields (reading it is the rendering
// engine's work, which this stand-in does not include).
namespace Telerik.Reporting
{
    public enum CsvEscapeFormat
    {
        Quotes
    }

    /// <summary>Rows read from delimited text; without headers the fields are Column1, Column2...</summary>
    public class CsvDataSource
    {
        public string Name { get; set; }

        /// <summary>The text itself, or the path or address of a file holding it.</summary>
        public object Source { get; set; }

        public char[] FieldSeparators { get; set; }

        public char[] RecordSeparators { get; set; }

        /// <summary>The character a quoted value is enclosed in.</summary>
        public char QuoteChar { get; set; }

        /// <summary>How separators inside a value are escaped.</summary>
        public CsvEscapeFormat EscapeFormat { get; set; }
    }
}
