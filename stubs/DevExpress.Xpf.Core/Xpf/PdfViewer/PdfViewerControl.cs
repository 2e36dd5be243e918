// Stand-in for DevExpress WPF: PdfViewerControl, written from the project's callers. A plain
// stand-in: WPF has no PDF renderer, so it does not draw the document's pages; it holds the
// document, shows a note with its size in a scroll viewer named PART_ScrollViewer, shows the
// ribbon pages its command provider inserts (as tabs with buttons), and runs the commands the
// code uses. Printing is not supported; Save As copies the document stream to a file.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.PdfViewer
{
    public class PdfViewerControl : Control
    {
        private const string RibbonPartName = "PART_Ribbon";
        private const string ScrollViewerPartName = "PART_ScrollViewer";

        private static readonly ControlTemplate ViewerTemplate = CreateTemplate();

        private object documentSource;
        private PdfCommandProvider commandProvider;
        private TabControl ribbon;
        private DXScrollViewer scrollViewer;

        public PdfViewerControl()
        {
            Template = ViewerTemplate;
            CloseDocumentCommand = new ViewerCommand(p => CloseDocument());
            PrintDocumentCommand = new ViewerCommand(
                p => throw new NotSupportedException("Printing a PDF needs a PDF renderer, which this stand-in does not have."),
                p => false);
            SaveAsCommand = new ViewerCommand(
                p => CommandProvider?.ViewerSaveAsCommand.Execute(p),
                p => DocumentSource != null && CommandProvider != null && CommandProvider.ViewerSaveAsCommand.CanExecute(p));
            CommandProvider = new PdfCommandProvider();
        }

        /// <summary>
        /// Raised by CloseDocumentCommand before an open document is cleared.
        /// </summary>
        public event DocumentClosingEventHandler DocumentClosing;

        /// <summary>
        /// Raised whenever DocumentSource changes.
        /// </summary>
        public event RoutedEventHandler DocumentChanged;

        /// <summary>
        /// The document: the code gives a Stream holding the PDF bytes.
        /// </summary>
        public object DocumentSource
        {
            get { return documentSource; }
            set
            {
                if (Equals(documentSource, value))
                {
                    return;
                }
                documentSource = value;
                UpdateNote();
                DocumentChanged?.Invoke(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// The zoom the code saves and restores; the stand-in shows no pages to scale.
        /// </summary>
        public double ZoomFactor { get; set; } = 1;

        /// <summary>
        /// The stand-in always shows its ribbon as tabs.
        /// </summary>
        public CommandBarStyle CommandBarStyle { get; set; }

        /// <summary>
        /// Kept only: the stand-in reads nothing from the document, so there is no load to run
        /// in the background.
        /// </summary>
        public bool AsyncDocumentLoad { get; set; }

        public PdfCommandProvider CommandProvider
        {
            get { return commandProvider; }
            set
            {
                if (commandProvider != null)
                {
                    commandProvider.RibbonActions.CollectionChanged -= RibbonActions_CollectionChanged;
                    commandProvider.DocumentViewer = null;
                }
                commandProvider = value;
                if (commandProvider != null)
                {
                    commandProvider.DocumentViewer = this;
                    commandProvider.RibbonActions.CollectionChanged += RibbonActions_CollectionChanged;
                }
                BuildRibbon();
            }
        }

        /// <summary>
        /// Raises DocumentClosing and clears DocumentSource; does nothing when no document is open.
        /// </summary>
        public ICommand CloseDocumentCommand { get; }

        /// <summary>
        /// Never executable: printing needs a PDF renderer.
        /// </summary>
        public ICommand PrintDocumentCommand { get; }

        /// <summary>
        /// Runs the command provider's Save As on the open document.
        /// </summary>
        public ICommand SaveAsCommand { get; }

        public void ScrollToHorizontalOffset(double offset)
        {
            scrollViewer?.ScrollToHorizontalOffset(offset);
        }

        public void ScrollToVerticalOffset(double offset)
        {
            scrollViewer?.ScrollToVerticalOffset(offset);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ribbon = GetTemplateChild(RibbonPartName) as TabControl;
            scrollViewer = GetTemplateChild(ScrollViewerPartName) as DXScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.Name = ScrollViewerPartName;
                scrollViewer.Content = new TextBlock { Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap };
            }
            BuildRibbon();
            UpdateNote();
        }

        private static ControlTemplate CreateTemplate()
        {
            var ribbonFactory = new FrameworkElementFactory(typeof(TabControl), RibbonPartName);
            ribbonFactory.SetValue(DockPanel.DockProperty, Dock.Top);

            var scrollFactory = new FrameworkElementFactory(typeof(DXScrollViewer), ScrollViewerPartName);
            scrollFactory.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scrollFactory.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);

            var rootFactory = new FrameworkElementFactory(typeof(DockPanel));
            rootFactory.SetValue(DockPanel.LastChildFillProperty, true);
            rootFactory.AppendChild(ribbonFactory);
            rootFactory.AppendChild(scrollFactory);

            return new ControlTemplate(typeof(PdfViewerControl)) { VisualTree = rootFactory };
        }

        private void CloseDocument()
        {
            if (DocumentSource == null)
            {
                return;
            }
            DocumentClosing?.Invoke(this, new DocumentClosingEventArgs());
            DocumentSource = null;
        }

        private void RibbonActions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            BuildRibbon();
        }

        /// <summary>
        /// Applies the provider's actions in order to an empty tab strip: an InsertAction with a
        /// RibbonPage adds its tab at Index (at most the current count), a RemoveAction removes the
        /// tab of the page with that Name. The stand-in has no built-in pages or buttons, so a
        /// RemoveAction naming one of those finds nothing, and every container name is the strip.
        /// </summary>
        private void BuildRibbon()
        {
            if (ribbon == null)
            {
                return;
            }
            ribbon.Items.Clear();
            if (CommandProvider != null)
            {
                foreach (FrameworkContentElement action in CommandProvider.RibbonActions)
                {
                    if (action is InsertAction insert && insert.Element is RibbonPage page)
                    {
                        int index = Math.Max(0, Math.Min(insert.Index, ribbon.Items.Count));
                        ribbon.Items.Insert(index, RibbonView.CreateTab(page));
                    }
                    else if (action is RemoveAction remove)
                    {
                        TabItem tab = ribbon.Items.OfType<TabItem>()
                            .FirstOrDefault(t => t.Tag is RibbonPage p && p.Name == remove.ElementName);
                        if (tab != null)
                        {
                            ribbon.Items.Remove(tab);
                        }
                    }
                }
            }
            ribbon.SelectedIndex = ribbon.Items.Count > 0 ? 0 : -1;
            ribbon.Visibility = ribbon.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void UpdateNote()
        {
            if (!(scrollViewer?.Content is TextBlock note))
            {
                return;
            }
            if (DocumentSource == null)
            {
                note.Text = string.Empty;
            }
            else
            {
                string size = DocumentSource is Stream stream && stream.CanSeek ? stream.Length + " bytes" : "unknown size";
                note.Text = "PDF document (" + size + "). This stand-in viewer does not draw PDF pages.";
            }
        }
    }
}
