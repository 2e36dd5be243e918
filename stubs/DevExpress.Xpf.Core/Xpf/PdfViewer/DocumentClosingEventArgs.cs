// Stand-in for DevExpress WPF: DocumentClosingEventArgs, written from the project's callers; the
// arguments of PdfViewerControl.DocumentClosing, which the code never reads.
using System;
using System.Windows;

namespace DevExpress.Xpf.PdfViewer
{
    public class DocumentClosingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The type of PdfViewerControl.DocumentClosing: the viewer and the arguments.
    /// </summary>
    public delegate void DocumentClosingEventHandler(DependencyObject d, DocumentClosingEventArgs e);
}
