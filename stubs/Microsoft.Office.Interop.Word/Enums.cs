// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
// Only the members the project uses; the numbers are this stand-in's own.
namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel
    {
        wdAlertsNone,
        wdAlertsAll
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges
    }

    public enum WdViewType
    {
        wdPrintView
    }

    public enum WdOrganizerObject
    {
        wdOrganizerObjectStyles
    }

    public enum WdFieldType
    {
        wdFieldMergeField
    }

    public enum WdReplace
    {
        wdReplaceAll
    }

    public enum WdExportFormat
    {
        wdExportFormatPDF
    }

    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForPrint
    }

    public enum WdExportRange
    {
        wdExportAllDocument
    }

    public enum WdExportItem
    {
        wdExportDocumentContent
    }

    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks
    }
}
