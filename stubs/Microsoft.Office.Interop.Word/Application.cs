// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word), written from the
// project's callers (Classes/Letters/MSWord.cs). Word is a host program that can't be had here:
// these are only the shapes of the interfaces the project calls, with no implementation.
namespace Microsoft.Office.Interop.Word
{
    public interface Application
    {
        bool Visible { get; set; }

        bool ScreenUpdating { get; set; }

        bool DisplayDocumentInformationPanel { get; set; }

        WdAlertLevel DisplayAlerts { get; set; }

        bool PrintPreview { get; set; }

        string Version { get; }

        Documents Documents { get; }

        Options Options { get; }

        Selection Selection { get; }

        void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);

        void OrganizerCopy(string source, string destination, string name, WdOrganizerObject kind);

        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
    }

    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

    public interface Options
    {
        bool BackgroundSave { get; set; }
    }

    public interface Selection
    {
        void TypeText(string text);
    }

    public interface Documents
    {
        int Count { get; }

        /// <summary>
        /// Every argument here must be passed by ref, and the unnamed ones are argN. In Word's
        /// interop assembly all but the file name are optional and carry proper names.
        /// </summary>
        Document OpenNoRepairDialog(
            ref object fileName,
            ref object arg2,
            ref object readOnly,
            ref object arg4,
            ref object password,
            ref object arg6,
            ref object arg7,
            ref object password2,
            ref object arg9,
            ref object arg10,
            ref object arg11,
            ref object visible,
            ref object openAndRepair,
            ref object arg14,
            ref object arg15,
            ref object arg16);
    }
}
