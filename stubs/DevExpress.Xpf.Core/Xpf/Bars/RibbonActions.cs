// Stand-in for DevExpress WPF: InsertAction and RemoveAction, written from the project's callers;
// edits a viewer applies to its ribbon, in the order they are added (see PdfViewerControl).
using System.Windows;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// Inserts Element (a RibbonPage) at Index of the ribbon container named ContainerName.
    /// </summary>
    public class InsertAction : FrameworkContentElement
    {
        public int Index { get; set; }

        public string ContainerName { get; set; }

        public FrameworkContentElement Element { get; set; }
    }

    /// <summary>
    /// Removes the ribbon element whose Name is ElementName; nothing happens when there is none.
    /// </summary>
    public class RemoveAction : FrameworkContentElement
    {
        public string ElementName { get; set; }
    }
}
