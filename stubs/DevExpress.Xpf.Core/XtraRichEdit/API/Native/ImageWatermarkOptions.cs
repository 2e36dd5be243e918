// Stand-in for DevExpress WPF: ImageWatermarkOptions, written from the project's callers; how a
// watermark image is drawn.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class ImageWatermarkOptions
    {
        /// <summary>
        /// True draws the image faded.
        /// </summary>
        public bool Washout { get; set; }
    }
}
