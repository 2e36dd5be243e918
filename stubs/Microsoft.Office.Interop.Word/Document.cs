// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
namespace Microsoft.Office.Interop.Word
{
    public interface Document
    {
        string Name { get; }

        Application Application { get; }

        Range Content { get; }

        Paragraphs Paragraphs { get; }

        Tables Tables { get; }

        Sections Sections { get; }

        StoryRanges StoryRanges { get; }

        Window ActiveWindow { get; }

        void Save();

        void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument);

        void ExportAsFixedFormat(
            string outputFileName,
            WdExportFormat exportFormat,
            bool openAfterExport,
            WdExportOptimizeFor optimizeFor,
            WdExportRange range,
            int from,
            int to,
            WdExportItem item,
            bool includeDocProps,
            bool option,
            WdExportCreateBookmarks createBookmarks,
            bool docStructureTags,
            bool bitmapMissingFonts,
            bool useIso19005_1,
            object extension);
    }

    public interface Window
    {
        int Hwnd { get; }

        View View { get; }
    }

    public interface View
    {
        WdViewType Type { get; set; }

        bool ReadingLayout { get; set; }
    }
}
