// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Field
    {
        WdFieldType Type { get; }

        Range Code { get; }

        Range Result { get; }

        void Select();

        void Unlink();
    }

    public interface Fields : IEnumerable
    {
    }

    public interface InlineShape
    {
        Range Range { get; }
    }

    public interface InlineShapes : IEnumerable
    {
    }
}
