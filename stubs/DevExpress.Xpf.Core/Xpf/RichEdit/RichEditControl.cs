// Stand-in for DevExpress WPF: RichEditControl, written from the project's callers. A partial
// stand-in: WPF cannot edit a .docx, so the document is shown read-only (its paragraphs' text,
// read from the .docx for real, in a FlowDocumentScrollViewer) and cannot be edited here.
// SaveDocument hands back the bytes LoadDocument was given, unchanged. Modified is cleared by
// LoadDocument and otherwise changes only when the code sets it. Services are kept in a small
// dictionary; Ctrl+S and Ctrl+N run the command factory's FileSave and FileNew commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditControl : Control, IRichEditControl
    {
        private const string ViewerPartName = "PART_Viewer";
        private const string MainDocumentRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly ControlTemplate EditorTemplate = CreateTemplate();

        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private byte[] documentBytes;
        private FlowDocument flowDocument = new FlowDocument();
        private FlowDocumentScrollViewer viewer;

        public RichEditControl()
        {
            Template = EditorTemplate;
            Focusable = true;
            Document = new XtraRichEdit.API.Native.Document(new WatermarkManager(brush => flowDocument.Background = brush));
            services[typeof(IRichEditCommandFactoryService)] = new DefaultCommandFactory(this);
        }

        /// <summary>
        /// Kept only: the stand-in shows no command bar; Ctrl+S and Ctrl+N run the Save and New commands.
        /// </summary>
        public CommandBarStyle CommandBarStyle { get; set; }

        /// <summary>
        /// The open document; its WatermarkManager sets the picture behind the shown text.
        /// </summary>
        public XtraRichEdit.API.Native.Document Document { get; }

        /// <summary>
        /// True when the document has changes not yet saved.
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// The service registered for T, or null. An IRichEditCommandFactoryService is there from
        /// the start: it makes the stand-in's SaveDocumentCommand for FileSave and nothing else.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return services.TryGetValue(typeof(T), out object service) ? (T)service : null;
        }

        /// <summary>
        /// Registers newService for T in place of the current one; null removes it.
        /// </summary>
        public void ReplaceService<T>(T newService) where T : class
        {
            if (newService == null)
            {
                services.Remove(typeof(T));
            }
            else
            {
                services[typeof(T)] = newService;
            }
        }

        /// <summary>
        /// Opens the .docx in buffer (kept as given) and shows its text; clears Modified and any
        /// watermark. A buffer that is not a readable .docx shows a message instead of text.
        /// </summary>
        public void LoadDocument(byte[] buffer, DocumentFormat format)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }
            documentBytes = (byte[])buffer.Clone();
            flowDocument = ReadDocument(documentBytes);
            if (viewer != null)
            {
                viewer.Document = flowDocument;
            }
            Modified = false;
        }

        /// <summary>
        /// A copy of the bytes the document was loaded from (the stand-in makes no edits).
        /// </summary>
        public byte[] SaveDocument(DocumentFormat format)
        {
            if (documentBytes == null)
            {
                throw new InvalidOperationException("No document has been loaded.");
            }
            return (byte[])documentBytes.Clone();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            viewer = GetTemplateChild(ViewerPartName) as FlowDocumentScrollViewer;
            if (viewer != null)
            {
                viewer.Document = flowDocument;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }
            if (e.Key == Key.S)
            {
                e.Handled = RunCommand(RichEditCommandId.FileSave);
            }
            else if (e.Key == Key.N)
            {
                e.Handled = RunCommand(RichEditCommandId.FileNew);
            }
        }

        private bool RunCommand(RichEditCommandId id)
        {
            RichEditCommand command = GetService<IRichEditCommandFactoryService>()?.CreateCommand(id);
            if (command == null)
            {
                return false;
            }
            command.Run();
            return true;
        }

        private static ControlTemplate CreateTemplate()
        {
            var viewerFactory = new FrameworkElementFactory(typeof(FlowDocumentScrollViewer), ViewerPartName);
            return new ControlTemplate(typeof(RichEditControl)) { VisualTree = viewerFactory };
        }

        /// <summary>
        /// The text of the .docx's paragraphs (runs' text, tabs and line breaks), one WPF
        /// paragraph each, in document order; formatting, pictures and tables' layout are not
        /// read.
        /// </summary>
        private static FlowDocument ReadDocument(byte[] bytes)
        {
            var document = new FlowDocument { PagePadding = new Thickness(48) };
            try
            {
                using (var stream = new MemoryStream(bytes, false))
                using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
                {
                    PackageRelationship main = package.GetRelationshipsByType(MainDocumentRelationship).FirstOrDefault();
                    if (main == null)
                    {
                        throw new InvalidDataException("The file has no main document part.");
                    }
                    Uri partUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), main.TargetUri);
                    XDocument xml;
                    using (Stream part = package.GetPart(partUri).GetStream(FileMode.Open, FileAccess.Read))
                    {
                        xml = XDocument.Load(part);
                    }
                    foreach (XElement paragraph in xml.Descendants(W + "p"))
                    {
                        document.Blocks.Add(ReadParagraph(paragraph));
                    }
                }
            }
            catch (Exception e)
            {
                document.Blocks.Clear();
                document.Blocks.Add(new Paragraph(new Run("The document could not be read: " + e.Message)));
            }
            return document;
        }

        private static Paragraph ReadParagraph(XElement paragraph)
        {
            var block = new Paragraph { Margin = new Thickness(0, 0, 0, 6) };
            if (paragraph.Element(W + "pPr")?.Element(W + "bidi") != null)
            {
                block.FlowDirection = FlowDirection.RightToLeft;
            }
            // Only the paragraph's own runs: a text box's paragraphs inside it are read as
            // paragraphs of their own.
            IEnumerable<XElement> nodes = paragraph.Descendants()
                .Where(n => n.Parent != null && n.Parent.Name == W + "r" && n.Ancestors(W + "p").First() == paragraph);
            foreach (XElement node in nodes)
            {
                if (node.Name == W + "t")
                {
                    block.Inlines.Add(new Run(node.Value));
                }
                else if (node.Name == W + "tab")
                {
                    block.Inlines.Add(new Run("\t"));
                }
                else if (node.Name == W + "br" || node.Name == W + "cr")
                {
                    block.Inlines.Add(new LineBreak());
                }
            }
            return block;
        }

        /// <summary>
        /// The command factory the control starts with.
        /// </summary>
        private sealed class DefaultCommandFactory : IRichEditCommandFactoryService
        {
            private readonly IRichEditControl control;

            public DefaultCommandFactory(IRichEditControl control)
            {
                this.control = control;
            }

            public RichEditCommand CreateCommand(RichEditCommandId id)
            {
                return id == RichEditCommandId.FileSave ? new SaveDocumentCommand(control) : null;
            }
        }
    }
}
