// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Paragraph
    {
        Range Range { get; }

        Paragraph Next();

        object get_Style();
    }

    public interface Paragraphs : IEnumerable
    {
        Paragraph this[int index] { get; }

        Paragraph Add(Range range);
    }

    public interface Style
    {
        string NameLocal { get; }
    }

    public interface Table
    {
        object get_Style();
    }

    public interface Tables : IEnumerable
    {
    }
}
