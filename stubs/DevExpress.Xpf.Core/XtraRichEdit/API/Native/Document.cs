// Stand-in for DevExpress WPF, written from the project's callers: the open document of a
// RichEditControl (RichEditControl.Document) and its WatermarkManager. The code names neither
// type; it only goes through them to set a watermark image.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class Document
    {
        internal Document(WatermarkManager watermarkManager)
        {
            WatermarkManager = watermarkManager;
        }

        public WatermarkManager WatermarkManager { get; }
    }
}
