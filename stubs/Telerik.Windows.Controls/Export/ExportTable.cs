// Stand-in for Telerik UI for WPF, written from the project's callers: the rows a grid exports,
// as values (for xlsx) and as shown text (for pdf).
using System.Collections.Generic;

namespace Telerik.Windows.Controls.GridView
{
    internal sealed class ExportTable
    {
        internal ExportTable(string[] headers, string[] formats)
        {
            Headers = headers;
            Formats = formats;
        }

        internal string[] Headers { get; }

        /// <summary>
        /// Each column's DataFormatString (null where none).
        /// </summary>
        internal string[] Formats { get; }

        internal List<object[]> Values { get; } = new List<object[]>();

        internal List<string[]> Texts { get; } = new List<string[]>();

        /// <summary>
        /// Excel number formats set per cell while exporting (null where none).
        /// </summary>
        internal List<string[]> NumberFormats { get; } = new List<string[]>();

        internal void Add(object[] values, string[] texts, string[] numberFormats)
        {
            Values.Add(values);
            Texts.Add(texts);
            NumberFormats.Add(numberFormats);
        }
    }
}
