// Stand-in for DevExpress WPF: DXScrollViewer, written from the project's callers; the WPF
// ScrollViewer that PdfViewerControl's template names PART_ScrollViewer.
using System.Windows.Controls;

namespace DevExpress.Xpf.PdfViewer
{
    public class DXScrollViewer : ScrollViewer
    {
    }
}
