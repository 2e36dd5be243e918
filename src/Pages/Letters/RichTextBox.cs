/*
 * Edits a letter body in a DevExpress rich edit control and can merge it into the letter's cover
 * template for preview. When the control loads, the command factory is wrapped so that Save stores
 * the document in CurrentFile of the static Instance instead of a file, and New reloads the
 * bundled template. ShowInTemplete_Click fetches the template, recipient, signer and stamp on a
 * background thread and takes the editor's current document through the dispatcher. It then merges
 * them with WordOperator and opens or refreshes the single RichTextBoxTemplate window. Closing
 * asks for confirmation when there are unsaved changes, clears Instance and closes the preview
 * window too.
 */
using System;
using System.Threading.Tasks;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit;
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using Salary.Classes.Letters;
using Salary.Models.Letters;
using Salary.Properties;
using System.Windows;
using DevExpress.XtraRichEdit.Services;
using DevExpress.Utils;
using System.Linq;
using Salary.Models;
using System.Data.Entity;
using System.IO;
using DevExpress.Xpf.Bars;
using Telerik.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for RichTextBox.xaml
    /// </summary>
    public partial class RichTextBox : ThemedWindow
    {
        /// <summary>
        /// Set by each constructor and cleared on confirmed close; the custom save command writes
        /// its result into whichever window this points at.
        /// </summary>
        public static RichTextBox Instance { get; private set; }
        public event Action<RichTextBox> CompletelyLoaded;
        /// <summary>
        /// OpenXml bytes of the letter body: starts as the letter's stored file and is replaced by
        /// each Save.
        /// </summary>
        public byte[] CurrentFile { get; set; }


        System.Windows.Threading.DispatcherTimer Timer = new System.Windows.Threading.DispatcherTimer();

        Models.SentLetters Letter;
        Classes.SplashScreen splash;
        public RichTextBox(Models.SentLetters letter)
        {
            // A letter without tFiles starts with null, and the load handler then substitutes the
            // bundled blank template.
            if (letter.tFiles != null)
                CurrentFile = letter.tFiles.BiranyFile;
            else
                CurrentFile = null;

            Letter = letter;
            Instance = this;
            InitializeComponent();
        }

        private void RichEditControl_Loaded(object sender, RoutedEventArgs e)
        {
            var richControl = sender as DevExpress.Xpf.RichEdit.RichEditControl;
            // Enabled only when template, recipient, signer and stamp ids are all positive,
            // because ShowInTemplete_Click looks each one up with First, which throws when no row
            // matches.
            BtnShowInTemplate.IsEnabled = Letter.fkTemplete > 0 && Letter.fkRecepiantId > 0 && Letter.fkSignerId > 0 && Letter.fkStampId > 0;
            var service = richControl.GetService<IRichEditCommandFactoryService>();
            // The original factory is wrapped, not dropped, so every command other than Save and
            // New still comes from it.
            richControl.ReplaceService<IRichEditCommandFactoryService>(new CustomRichEditCommandFactoryService(richControl, service));

            // An empty array is treated the same as null.
            if (CurrentFile == null || CurrentFile.Length == 0)
                CurrentFile = Properties.Resources.WordTemplete;
            richControl.LoadDocument(CurrentFile, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
            CompletelyLoaded?.Invoke(this);
        }

        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with ReleaseFromKeepAlive in window_PreviewClosed, which runs only when
            // closing goes ahead.
            App.KeepAlive();
        }

        /// <summary>
        /// Declared with new, so it hides the base method and is reached only through the
        /// RichTextBox type, as window_PreviewClosed does. Returns true when nothing is modified or
        /// the user answers Yes.
        /// </summary>
        public new bool CanCloseWindow()
        {
            if (richControl.Modified)
            {
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا از بستن پنجره مطمئن هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        private async void ShowInTemplete_Click(object sender, ItemClickEventArgs e)
        {
            // Kept in a field so the preview's load handler and the catch block can close it.
            splash = new Classes.SplashScreen(this);
            splash.Show("Letter", "Show Template");

            try
            {
                // Queries and merging run off the UI thread, and every touch of a control goes
                // through Dispatcher.Invoke.
                await Task.Run(() =>
                {
                    #region داشتن گرفتن اطلاعات
                    splash.UpdateStatus("Fetching Data ...");

                    var db = new LettersDatabaseEntities();
                    var temp = db.CoverTemplate.First(x => x.TemplateId == Letter.fkTemplete);
                    // Include brings in the recipient's Groups so Description can be read for the
                    // title below.
                    var rec = db.Recepiants.Include(x => x.Groups).First(x => x.RecepiantId == Letter.fkRecepiantId);
                    var sign = db.Signers.First(x => x.SignerId == Letter.fkSignerId);
                    var stamp = db.Stamps.First(x => x.StampId == Letter.fkStampId);

                    var file = temp.tFiles.BiranyFile;
                    #endregion

                    using (MemoryStream ms = new MemoryStream())
                    {
                        splash.UpdateStatus("Making Document ...");

                        ms.Write(file, 0, file.Length);
                        // Rewound so the merge reads the cover template from its start.
                        ms.Position = 0;
                        byte[] did = new byte[1];
                        // Invoke is synchronous, so did holds the editor's live content, saved or
                        // not, before MakeDocument runs.
                        this.Dispatcher.Invoke(() =>
                        {
                            did = richControl.SaveDocument(DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                        });

                        using (WordOperator word = new WordOperator())
                        {
                            string text = string.Empty;
                            // Subject2 wins over Subject; if both are empty the subject stays
                            // empty.
                            if (!string.IsNullOrEmpty(Letter.Subject2))
                                text = Letter.Subject2;
                            else if (!string.IsNullOrEmpty(Letter.Subject))
                                text = Letter.Subject;

                            // RecepiantTitle joins job title and group description with a space,
                            // e.g. "Manager" and "Finance" give "Manager Finance".
                            var wf = new WordFile()
                            { Attachment = Letter.Attachment ?? "", Date = Letter.Date, letterId = Letter.ShownId, RecepiantName = rec?.FullName ?? "", RecepiantTitle = rec?.JobTitle + " " + rec?.Groups?.Description, Sign = sign?.SignImage, SignerTitle = sign?.JobTitle, SingerName = sign?.FullName, Stamp = stamp?.Image, Subject = text, SignSVG = sign?.SVG, StampSVG = stamp?.SVG };
                            // sign and stamp come from First, so they are not null here.
                            wf.SignSize = new System.Windows.Size(sign.SignWidth, sign.SignHeight);
                            wf.StampSize = new System.Windows.Size(stamp.StampWidth, stamp.StampHeight);

                            // The merged result is read back from ms below; ToArray returns the
                            // whole buffer regardless of Position.
                            word.MakeDocument(ms, did, wf, true, false, Letter.MergeList, true, true, Letter.Copy, false, false);
                            ms.Position = 0;

                            this.Dispatcher.Invoke(() =>
                            {
                                splash.UpdateStatus("Loading ...");
                                var template = RichTextBoxTemplate.Instance;
                                // Only one preview window is used: a new one closes the splash
                                // once loaded, and an existing one just gets the new bytes and
                                // reloads.
                                if (template == null)
                                {
                                    RichTextBoxTemplate document = new RichTextBoxTemplate(ms.ToArray(), temp.AllowPrintOnSarbarg);
                                    document.CompletelyLoaded += (ee) =>
                                    {
                                        splash.Close();
                                    };
                                    document.Show();
                                }
                                else
                                {
                                    template.CurrentFile = ms.ToArray();
                                    template.ShowBackground = temp.AllowPrintOnSarbarg;
                                    template.LoadDocument();
                                }
                                splash.UpdateStatus("Loading Document ...");
                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // await rethrows exceptions from the background work here on the UI thread,
                // including a failed First lookup.
                splash.Close();
                Classes.Alert.Show(ex.Message, "", this);
            }
        }

        private void BtnTileWindows_ItemClick(object sender, ItemClickEventArgs e)
        {
            // WorkArea leaves out the taskbar; e.g. 1920×1040 gives each window 960×1040, the
            // editor at left 0 and the preview at left 960.
            var width = System.Windows.SystemParameters.WorkArea.Width;
            var height = System.Windows.SystemParameters.WorkArea.Height;

            if (RichTextBoxTemplate.Instance != null)
            {
                var w = RichTextBoxTemplate.Instance;

                // Both windows are restored to Normal first so the new bounds take effect.
                w.WindowState = WindowState.Normal;
                this.WindowState = WindowState.Normal;

                w.Width = width / 2;
                w.Height = height;

                w.Left = width / 2;
                w.Top = 0;

                this.Width = width / 2;
                this.Height = height;

                this.Top = 0;
                this.Left = 0;
            }
        }

        private void window_PreviewClosed(object sender, CancelEventArgs e)
        {
            // On confirmation, Instance is cleared so later saves no longer target this window,
            // and the preview window closes with it; otherwise e.Cancel keeps the window open.
            if (CanCloseWindow())
            {
                App.ReleaseFromKeepAlive();
                Instance = null;
                if (RichTextBoxTemplate.Instance != null)
                {
                    var window = RichTextBoxTemplate.Instance;
                    window.Close();
                }
            }
            else
                e.Cancel = true;
        }
    }

    /// <summary>
    /// ایجاد این کلاس برای کنترل نمودن عملیات ذخیره نمودن
    /// این کلاس برای این استفاده شده که بعد از هر ذخیره سازی اطلاعات
    /// در رابط
    /// تغییرات ثبت نشده باشند و نشان دهنده
    /// عدم ذخیره سازی متن
    /// </summary>
    public class CustomRichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        private readonly IRichEditCommandFactoryService service;
        private readonly DevExpress.Xpf.RichEdit.RichEditControl control;
        public CustomRichEditCommandFactoryService(DevExpress.Xpf.RichEdit.RichEditControl control, IRichEditCommandFactoryService service)
        {
            Guard.ArgumentNotNull(control, "control");
            Guard.ArgumentNotNull(service, "service");
            this.control = control;
            this.service = service;
        }
        /// <summary>
        /// Only FileSave and FileNew are replaced; every other id is delegated to the wrapped
        /// service.
        /// </summary>
        public RichEditCommand CreateCommand(RichEditCommandId id)
        {
            if (id == RichEditCommandId.FileSave)
                return new CustomSaveDocumentCommand(control);
            else if (id == RichEditCommandId.FileNew)
                return new CustomNewDocumentCommand(control);
            else
                return service.CreateCommand(id);
        }
    }
    public class CustomSaveDocumentCommand : SaveDocumentCommand
    {
        public CustomSaveDocumentCommand(IRichEditControl control) : base(control) { }
        /// <summary>
        /// Replaces the base save-to-file. It does nothing when unmodified, and otherwise keeps the
        /// OpenXml bytes in memory and clears Modified so CanCloseWindow stops prompting.
        /// </summary>
        protected override void ExecuteCore()
        {
            try
            {
                if (DocumentServer.Modified)
                {
                    byte[] file = DocumentServer.SaveDocument(DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                    DocumentServer.Modified = false;
                    RichTextBox.Instance.CurrentFile = file;
                }
            }
            catch (Exception ex)
            {
                // Save errors are only reported, leaving Modified and CurrentFile as they were.
                Salary.Classes.Alert.Show(ex.Message);
            }
        }

    }


    /// <summary>
    /// Derives from SaveDocumentCommand but only its own ExecuteCore is used.
    /// </summary>
    public class CustomNewDocumentCommand : SaveDocumentCommand
    {
        public CustomNewDocumentCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore()
        {
            try
            {
                // The user is asked only when there are unsaved changes; No leaves the document
                // untouched.
                if (DocumentServer.Modified)
                    if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا ادامه می‌دهید", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        return;

                DocumentServer.LoadDocument(Properties.Resources.WordTemplete, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                // The fresh template counts as unsaved, so closing prompts until it is saved.
                DocumentServer.Modified = true;
            }
            catch (Exception ex)
            {
                Salary.Classes.Alert.Show(ex.Message);
            }
        }
    }
}
