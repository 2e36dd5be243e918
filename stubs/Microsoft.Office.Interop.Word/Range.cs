// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Range
    {
        string Text { get; set; }

        Range FormattedText { get; set; }

        Find Find { get; }

        Paragraphs Paragraphs { get; }

        Fields Fields { get; }

        InlineShapes InlineShapes { get; }

        ListFormat ListFormat { get; }

        Range NextStoryRange { get; }

        void Delete();

        void InsertParagraphAfter();
    }

    public interface StoryRanges : IEnumerable
    {
    }

    public interface Find
    {
        string Text { get; set; }

        Replacement Replacement { get; }

        void ClearFormatting();

        bool Execute();

        // The parameter names are those the project passes as named arguments.
        bool Execute(
            ref object FindText,
            ref object MatchCase,
            ref object MatchWholeWord,
            ref object MatchWildcards,
            ref object MatchSoundsLike,
            ref object MatchAllWordForms,
            ref object Forward,
            ref object Wrap,
            ref object Format,
            ref object ReplaceWith,
            ref object Replace);
    }

    public interface Replacement
    {
        string Text { get; set; }

        void ClearFormatting();
    }

    public interface ListFormat
    {
        void ApplyBulletDefault();
    }
}
