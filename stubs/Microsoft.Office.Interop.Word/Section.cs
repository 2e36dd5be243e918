// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Section
    {
        HeaderFooters Headers { get; }

        HeaderFooters Footers { get; }
    }

    public interface Sections : IEnumerable
    {
    }

    public interface HeaderFooter
    {
        Range Range { get; }
    }

    public interface HeaderFooters : IEnumerable
    {
    }
}
