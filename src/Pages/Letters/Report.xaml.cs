/*
 * Shows one letter's PDF in a PDF viewer inside a Telerik window. Depending on the letter's state,
 * the ribbon offers either editing of the letter's Word text or copying of the PDF. Report_Loaded
 * asks the database whether the current user still has to sign and whether the letter has a text
 * file, then calls MakeViewer, which builds a fresh viewer, ribbon pages and key bindings;
 * MakeViewer runs again after signing so the ribbon switches to the signed layout. Editing goes
 * through LoadFile, which puts a .docx's bytes into the tracked SentLetters entity.
 * UpdateItem_ItemClick then renders a new PDF into _document, and SaveItem_ItemClick saves the
 * shared db context. Scroll and zoom are cached whenever a document closes and restored shortly
 * after the next one is shown, while hasChange guards closing, reopening and signing when edits
 * are unsaved.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.Ribbon;
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using Salary.Classes;
using Salary.Classes.Letters;
using Salary.Models;
using Salary.ViewModels.Letters;
using System;
using System.Collections.Specialized;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using User = Salary.Classes.User;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for Report.xaml
    /// </summary>
    public partial class Report : RadWindow
    {
        // Event Part
        public event Action CompletelyLoaded;
        /// <summary>
        /// Raised at the end of Report_Loaded, after the viewer exists but before the document is
        /// assigned; CompletelyLoaded comes later, from the viewer's own Loaded event.
        /// </summary>
        public event Action WindowLoaded;
        /// <summary>
        /// Raised after a successful save and after a signed letter has been downloaded and shown,
        /// so listeners can refresh.
        /// </summary>
        public event Action Updated;

        /// <summary>
        /// The PDF stream currently shown. It is replaced by a new MemoryStream after each
        /// regeneration or signing, and Report_Closed closes whichever stream is current at that
        /// moment.
        /// </summary>
        private Stream _document;
        private bool _withBackground;
        private string _letterNo;
        private int letterId;
        private bool _isSigned;
        /// <summary>
        /// Replaced on every MakeViewer call; all handlers and the Ctrl+P and Ctrl+S bindings refer
        /// to the current instance.
        /// </summary>
        private PdfViewerControl codeBehindPdfView;
        /// <summary>
        /// Created in LoadFile together with Letter and saved by SaveItem_ItemClick, so it must
        /// remain the context that tracks Letter for the new bytes to be persisted.
        /// </summary>
        private LettersDatabaseEntities db;
        /// <summary>
        /// Together with ScrollX and ScrollY, this is filled by CacheScrollAndZoomLevels before a
        /// document closes and written back by Timer_Tick after the next one appears.
        /// </summary>
        private double ZoomFactor = 1;
        /// <summary>
        /// Loaded once, on the first successful LoadFile; each later load only overwrites its
        /// tFiles.BiranyFile.
        /// </summary>
        private SentLetters Letter;
        private BarButtonItem UpdateButtonItem;
        private BarButtonItem SaveButtonItem;
        /// <summary>
        /// Read from the letter's cover template in LoadFile and passed, together with isFENLEVEL,
        /// to MakePdfLetterStatic on every update.
        /// </summary>
        private bool showBackground;
        private bool isFENLEVEL;
        /// <summary>
        /// The .docx that Update reads again; it is cleared when that read fails.
        /// </summary>
        private string loadedFilePath;
        /// <summary>
        /// Set after a regenerated PDF is shown and cleared by Save; while true, closing, opening
        /// another file and signing need confirmation or are refused.
        /// </summary>
        private bool hasChange;
        private bool needSign;
        private RibbonPage updatePage;
        private RibbonPage copyPage;
        private double ScrollX;
        private double ScrollY;
        private global::System.Diagnostics.Process wordProcess;
        /// <summary>
        /// File name without extension, used by WordWindows.Move to find the window to place when
        /// tiling.
        /// </summary>
        private string TempWordFileName;
        private MSWord WordApplication;
        private BarButtonItem openInWordItem;
        private BarButtonItem loadItem;
        /// <summary>
        /// False disables Open in Word and Load File, because there is no stored text to edit.
        /// </summary>
        private bool HasText;
        /// <summary>
        /// True for the duration of UpdateItem_ItemClick; WordApplication_Saved waits for it to
        /// drop before starting another update.
        /// </summary>
        private bool InUpdating;

        // Constructor
        public Report(Stream document, bool withBackground, string letterNo, int id, bool isSigned)
        {
            _document = document;
            _withBackground = withBackground;
            _letterNo = letterNo;
            letterId = id;
            _isSigned = isSigned;
            // The arguments are stored before Init so Report_Loaded can use them; the document
            // stream then belongs to this window and is closed in Report_Closed.
            Init();
        }
        private void Init()
        {
            InitializeComponent();
            Loaded += Report_Loaded;
            base.Closed += Report_Closed;
            // Lets CloseWordForEdit run even if the application exits without this window closing
            // first; Report_Closed removes this subscription.
            App.Current.Exit += Current_Exit;
        }

        //private methods
        private void Current_Exit(object sender, ExitEventArgs e)
        {
            WordApplication?.CloseWordForEdit();
        }

        protected override bool OnClosing()
        {
            // If the user answers No to the unsaved-changes prompt, the method returns false
            // without calling the base and without releasing the keep-alive.
            if (hasChange && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا از خروج مطمئن هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return false;
            }
            // Pairs with App.KeepAlive in Report_Loaded.
            App.ReleaseFromKeepAlive();
            return base.OnClosing();
        }

        private void Report_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            _document.Close();
            _document.Dispose();
            // The Word cleanup and the unsubscription sit in a try whose catch is empty, so a
            // failure there does not surface while the window closes.
            try
            {
                WordApplication?.CloseWordForEdit();
                App.Current.Exit -= Current_Exit;
            }
            catch { }
        }

        private async void Report_Loaded(object sender, RoutedEventArgs e)
        {
            App.KeepAlive();
            var userId = User.CurrentUser.pkId;
            try
            {
                var _db = new LettersDatabaseEntities();
                // Signer ids linked to the current user. needSign is true when any unsigned
                // Letters_View row for this letter uses one of these ids.
                var signers = await _db.Signers.Where(x => x.UserId == userId).Select(x => x.SignerId).ToArrayAsync();
                needSign = await _db.Letters_View.AnyAsync(x => signers.Contains(x.SignerId) && x.IsSigned == false && x.LetterId == letterId);
                var padding = new Thickness(8, 0, 8, 0);
                // True when the first SentLetters row for this letter has a non-null TextId.
                HasText = await _db.SentLetters.Where(x => x.LetterId == letterId).Select(x => x.TextId).FirstOrDefaultAsync() != null;
                // This must run before the sign group is added, because MakeViewer creates the
                // updatePage that the group is added to.
                MakeViewer(HasText);
                if (needSign)
                {
                    // The Sign button lives on updatePage, which MakeViewer inserts into the
                    // ribbon only while _isSigned is false.
                    var SignGroup = new RibbonPageGroup { Caption = "Sign" };
                    updatePage.Groups.Add(SignGroup);
                    var SignItem = new BarButtonItem
                    {
                        Content = "Sign",
                        LargeGlyph = MakeDevexpressIcon("SignIcon.svg", false),
                        Padding = padding,
                    };
                    SignGroup.Items.Add(SignItem);
                    SignItem.ItemClick += SignItem_ItemClick;
                }
            }
            catch
            {
                // If a query fails before the viewer exists, the viewer is still built so the
                // document can be shown. HasText keeps whatever value it had reached, which is
                // false if the text query never completed.
                if (codeBehindPdfView == null)
                {
                    MakeViewer(HasText);
                }
            }
            WindowLoaded?.Invoke();
            // Assigning the source raises DocumentChanged, which starts the scroll and zoom
            // restore.
            codeBehindPdfView.DocumentSource = _document;
        }

        private void MakeViewer(bool hasText)
        {
            // Define styling and common properties
            var padding = new Thickness(8, 0, 8, 0);
            // The old viewer is kept only so its key bindings can be found and removed further
            // down.
            var previousViewer = codeBehindPdfView;
            codeBehindPdfView = new PdfViewerControl { CommandBarStyle = CommandBarStyle.Ribbon, AsyncDocumentLoad = false };

            // Create Update Ribbon and Groups
            updatePage = new RibbonPage { Caption = "Update" };
            var updateGroup = new RibbonPageGroup { Caption = "Update" };
            updatePage.Groups.Add(updateGroup);

            // Create and configure each Update button
            Func<BarButtonItem> createOpenInWordButton = () => new BarButtonItem
            {
                Content = "Open in Word",
                LargeGlyph = MakeDevexpressIcon("WordIcon.svg", false),
                Padding = padding,
            };
            Func<BarButtonItem> createLoadButtonItem = () => new BarButtonItem
            {
                Content = "Load File",
                LargeGlyph = MakeDevexpressIcon(@"SvgImages/Reports/LoadChart.svg"),
                Padding = padding,
            };
            // Update and Save start disabled; they are enabled only after LoadFile succeeds, from
            // either Open in Word or Load File.
            Func<BarButtonItem> createUpdateButtonItem = () => new BarButtonItem
            {
                Content = "Update",
                IsEnabled = false,
                LargeGlyph = MakeDevexpressIcon(@"SvgImages/Icon Builder/Actions_Reload.svg"),
                Padding = padding,
            };
            Func<BarButtonItem> createSaveButtonItem = () => new BarButtonItem
            {
                Content = "Save Letter",
                IsEnabled = false,
                LargeGlyph = MakeDevexpressIcon(@"SvgImages/Outlook Inspired/SaveAs.svg"),
                Padding = padding,
            };
            Func<BarButtonItem> createTileButton = () => new BarButtonItem
            {
                Content = "Tile Horizontally",
                LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Layout/FlowLayout_32x32.png"),
                Padding = padding,
            };

            // Assign the buttons after creation
            (openInWordItem = createOpenInWordButton()).ItemClick += OpenInWordItem_ItemClick;
            (loadItem = createLoadButtonItem()).ItemClick += LoadItem_ItemClick;
            (UpdateButtonItem = createUpdateButtonItem()).ItemClick += UpdateItem_ItemClick;
            (SaveButtonItem = createSaveButtonItem()).ItemClick += SaveItem_ItemClick;
            // Tiling needs TempWordFileName, which is set only after a file has been opened or
            // loaded.
            var TileButtonItem = createTileButton();
            TileButtonItem.ItemClick += TileButtonItem_ItemClick;

            // Check whether we should disable the edit items based on if the letter has text
            if (!hasText)
            {
                openInWordItem.IsEnabled = false;
                loadItem.IsEnabled = false;
            }

            // Add buttons to the Update ribbon
            updateGroup.Items.Add(openInWordItem);
            updateGroup.Items.Add(loadItem);
            updateGroup.Items.Add(TileButtonItem);
            updateGroup.Items.Add(UpdateButtonItem);
            updateGroup.Items.Add(SaveButtonItem);

            // Create Copy Ribbon and Groups
            copyPage = new RibbonPage { Caption = "Copy" };
            var copyGroup = new RibbonPageGroup { Caption = "Copy" };
            copyPage.Groups.Add(copyGroup);

            // Create and configure copy button with event handler
            var CopyButtonItem = new BarButtonItem
            {
                Content = "Copy",
                LargeGlyph = MakeDevexpressIcon(@"SvgImages/Icon Builder/Actions_Copy.svg"),
                Padding = padding,
            };
            CopyButtonItem.ItemClick += CopyButtonItem_ItemClick;
            copyGroup.Items.Add(CopyButtonItem);


            // Define event's for codeBehindPdfView
            codeBehindPdfView.Loaded += pdfViewer_Loaded;
            codeBehindPdfView.DocumentClosing += CodeBehindPdfView_DocumentClosing;
            codeBehindPdfView.DocumentChanged += CodeBehindPdfView_DocumentChanged;

            // Sets the custom commandProvider to use the customized version with owner and letterNo
            codeBehindPdfView.CommandProvider = new CustomPdfCommandProvider { LetterNo = _letterNo, Owner = this };

            // Modify appearance/functionality of codeBehind
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "bClose" });
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "bOpen" });
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "bOpenSplit" });
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "bOpenFromWeb" });
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "rpComment" });
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "bAttachmentsViewerOpen" });
            codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "rpFormData" });

            // Check if update should be inserted in the viewer's ribbon
            if (!_isSigned)
            {
                // An unsigned letter gets the Update page at index 2 of rcMain, and a signed
                // letter gets the Copy page in the same place, so editing is never offered once
                // the letter is signed.
                codeBehindPdfView.CommandProvider.RibbonActions.Add(new InsertAction() { Index = 2, ContainerName = "rcMain", Element = updatePage });
            }
            else
            {
                codeBehindPdfView.CommandProvider.RibbonActions.Add(new InsertAction() { Index = 2, ContainerName = "rcMain", Element = copyPage });
            }

            // Drop key bindings that still target the previous viewer
            if (previousViewer != null)
            {
                // When MakeViewer runs a second time, the old viewer's print and save bindings
                // would otherwise stay on the window next to the new ones. ToList copies the
                // matches first so they can be removed while looping.
                foreach (var binding in window.InputBindings.OfType<KeyBinding>().Where(x => x.Command == previousViewer.PrintDocumentCommand || x.Command == previousViewer.SaveAsCommand).ToList())
                {
                    window.InputBindings.Remove(binding);
                }
            }

            // Remove printing for letters with background, otherwise bind keyboard printing
            if (_withBackground)
            {
                // With a background, the print button is removed and no Ctrl+P binding is added.
                codeBehindPdfView.CommandProvider.RibbonActions.Add(new RemoveAction() { ElementName = "bPrint" });
            }
            else
            {
                window.InputBindings.Add(
                    new KeyBinding()
                    {
                        Command = codeBehindPdfView.PrintDocumentCommand,
                        Gesture = new KeyGesture(Key.P, ModifierKeys.Control)
                    }
                );
            }

            // Bind keyboard saving
            window.InputBindings.Add(
                new KeyBinding()
                {
                    Command = codeBehindPdfView.SaveAsCommand,
                    Gesture = new KeyGesture(Key.S, ModifierKeys.Control)
                }
            );

            // Loads the modified codeBehindPdfView
            if (mainGrid.Children[0].GetType() == codeBehindPdfView.GetType())
            {
                mainGrid.Children.RemoveAt(0);
            }
            mainGrid.Children.Insert(0, codeBehindPdfView);
        }

        private void CodeBehindPdfView_DocumentChanged(object sender, RoutedEventArgs e)
        {
            // Each change starts a new 500 ms timer, so the restore runs after the new document
            // has been assigned rather than during the change.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(500);
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            // sender is the timer that raised this tick; stopping it means each timer fires only
            // once.
            timer.Stop();
            codeBehindPdfView.ScrollToHorizontalOffset(ScrollX);
            codeBehindPdfView.ScrollToVerticalOffset(ScrollY);
            codeBehindPdfView.ZoomFactor = ZoomFactor;
            waiting.Busy = false;
        }

        private void CodeBehindPdfView_DocumentClosing(DependencyObject d, DevExpress.Xpf.PdfViewer.DocumentClosingEventArgs e)
        {
            CacheScrollAndZoomLevels();
        }

        private void CacheScrollAndZoomLevels()
        {
            // Dispatcher.Invoke runs the read on the UI thread, so this method works from both UI
            // events and the update path.
            Dispatcher.Invoke(() =>
            {
                // The offsets come from the viewer's inner scroll viewer, found by its template
                // part name.
                var scroll = DevExpress.Mvvm.UI.LayoutTreeHelper.GetVisualChildren(codeBehindPdfView).OfType<DevExpress.Xpf.PdfViewer.DXScrollViewer>().FirstOrDefault(x => x.Name == "PART_ScrollViewer");
                ScrollX = scroll.HorizontalOffset;
                ScrollY = scroll.VerticalOffset;
                ZoomFactor = codeBehindPdfView.ZoomFactor;
            }
            );
        }

        private void TileButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // For example, with a 1920×1040 work area this window is placed at (0,0) with size
            // 960×1040, and the Word window is moved to x=960 with the same size, filling the
            // right half.
            var width = SystemParameters.WorkArea.Width;
            var height = SystemParameters.WorkArea.Height;
            WindowState = WindowState.Normal;
            Top = 0;
            Left = 0;
            Width = width / 2;
            Height = height;
            WordWindows.Move(TempWordFileName, (int)(width / 2), 0, (int)(width / 2), (int)height);
        }

        private void CopyButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var stream = codeBehindPdfView.DocumentSource as Stream;
                if (stream != null)
                {
                    // The PDF is written to the temp folder as <letter number>.pdf and that path
                    // is put on the clipboard as a file drop list; nothing happens if
                    // DocumentSource is not a Stream.
                    var path = Path.Combine(Path.GetTempPath(), _letterNo + ".pdf");
                    // Rewinding first makes the whole PDF get copied, whatever position the viewer
                    // left the stream at.
                    stream.Position = 0;
                    using (FileStream fileStream = File.Create(path))
                    {
                        stream.CopyTo(fileStream);
                    }
                    Clipboard.SetFileDropList(new StringCollection { path });
                }
            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, "", this);
            }
        }

        private async void SignItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Signing works on the stored letter, so it is refused while a regenerated PDF is
            // still unsaved.
            if (hasChange)
            {
                Alert.Show("قبل از امضای نامه باید تغییرات را ذخیره کنید", "مشاهده نامه", this);
                return;
            }
            try
            {
                var db = new LettersDatabaseEntities();
                var letterView = await db.Letters_View.FirstOrDefaultAsync(x => x.LetterId == letterId);
                // SignLetter receives callbacks that turn the busy indicator on and off, show a
                // message, and finally, in the last callback below, reload the signed file into
                // this window.
                await Letters.SignLetter(this, db, letterView, fileUploader, () => { waiting.Busy = true; },
                    () =>
                    {
                        Dispatcher.Invoke(() => waiting.Busy = false);
                    },
                    m => { Dispatcher.Invoke(() => Alert.Show(m, "مشاهده نامه", this)); },
                    async () =>
                    {
                        try
                        {
                            var letter = await new LettersDatabaseEntities().Letters_View.FirstOrDefaultAsync(x => x.LetterId == letterId);
                            string file;
                            var window = new ShowLetter(letter.AllowPrintOnSarbarg, letter.HasCopy.GetValueOrDefault());
                            var viewModel = window.ViewModel as ShowLetterViewModel;
                            // The file is chosen from the dialog. Cancel takes the background file
                            // if it exists, otherwise the plain one. Background plus copy takes
                            // FileNameWithSarbargAndCopy; background alone takes
                            // FileNameWithSarbarg; copy alone takes FileNameWithCopy; and neither
                            // takes FileName.
                            if (window.ShowDialog() != true)
                            {
                                file = letter.FileNameWithSarbarg ?? letter.FileName;
                            }
                            else if (viewModel.ShowBackground)
                            {
                                if (viewModel.ShowCopyOfLetter)
                                {
                                    file = letter.FileNameWithSarbargAndCopy;
                                }
                                else
                                {
                                    file = letter.FileNameWithSarbarg;
                                }
                            }
                            else if (viewModel.ShowCopyOfLetter)
                            {
                                file = letter.FileNameWithCopy;
                            }
                            else
                            {
                                file = letter.FileName;
                            }
                            // A new stream is passed to the downloader, which fills it.
                            _document = new MemoryStream();
                            var res = await fileUploader.StartDownload(new System.Collections.Generic.List<UploadDownloadArg>()
                        {
                            new UploadDownloadArg(_document, file)
                        }
                                );
                            if (!res.Item1)
                            {
                                var message = res.Item2;
                                // For one specific error text, a second line with a hint is
                                // appended before the message is shown.
                                if (res.Item2 == "فایل یافت نشد")
                                {
                                    message = res.Item2 + Environment.NewLine + "برای حل این مشکل نامه را مجدد امضا کنید";
                                }
                                Alert.Show(message, "مشاهده نامه", this);
                            }
                            else
                            {
                                // The window switches to signed mode: MakeViewer rebuilds the
                                // ribbon with the Copy page and the new Word-free state, and the
                                // downloaded stream replaces the old document.
                                _isSigned = true;
                                _withBackground = viewModel.ShowBackground;

                                MakeViewer(HasText);
                                codeBehindPdfView.CloseDocumentCommand.Execute(null);
                                codeBehindPdfView.DocumentSource = _document;
                                WordApplication?.CloseWordForEdit();
                                Updated?.Invoke();
                            }
                        }
                        catch
                        {
                            DatabaseOperator.ConnectError(null, this);
                            waiting.Busy = false;
                        }
                        // Runs whether or not the reload succeeded, hiding the updatePage created
                        // by the latest MakeViewer call.
                        updatePage.IsVisible = false;
                    }
                    );
            }
            catch (Exception)
            {
                // Covers failures in the first Letters_View query or in SignLetter itself.
                DatabaseOperator.ConnectError(null, this);
            }
        }

        private async void OpenInWordItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opening again would overwrite Letter's bytes with the stored version, so unsaved
            // work needs confirmation.
            if (hasChange && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا از باز کردن فایل مطمئن هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }
            try
            {
                waiting.Busy = true;
                var fileName = Path.GetTempFileName();
                // Only the returned path string gets the .docx extension; that path is where the
                // stored bytes are written next.
                fileName = Path.ChangeExtension(fileName, "docx");
                var _db = new LettersDatabaseEntities();
                var id = await _db.SentLetters.Where(x => x.LetterId == letterId).Select(x => x.TextId).FirstOrDefaultAsync();
                var file = await _db.tFiles.FirstOrDefaultAsync(x => x.Id == id);
                // The file bytes are written on a worker thread so the UI is not held while
                // writing.
                await Task.Run(() => { File.WriteAllBytes(fileName, file.BiranyFile); });
                // LoadFile puts the same bytes into Letter, which sets up the db context and
                // Letter if this is the first load.
                if (await LoadFile(fileName))
                {
                    WordApplication = new MSWord();
                    WordApplication.Saved += WordApplication_Saved;
                    WordApplication.Closed += WordApplication_Closed;
                    var openResult = WordApplication.OpenWordForEdit(fileName);
                    // Any result other than Success becomes an exception, so the catch below shows
                    // its message.
                    if (openResult.Code != Salary.Classes.Letters.ExitCode.Success)
                    {
                        throw new Exception("خطا در باز کردن نرم‌افزار Word" + System.Environment.NewLine + openResult.Message);
                    }
                    SaveButtonItem.IsEnabled = true;
                    UpdateButtonItem.IsEnabled = true;
                    // Load File stays disabled while Word is editing the temp copy;
                    // WordApplication_Closed enables it again.
                    loadItem.IsEnabled = false;
                    loadedFilePath = fileName;
                    TempWordFileName = Path.GetFileNameWithoutExtension(fileName);
                }
            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, "مشاهده نامه", this);
            }
            finally
            {
                waiting.Busy = false;
            }
        }

        private void WordApplication_Closed()
        {
            // The ribbon changes go through the dispatcher so they run on the UI thread. Save
            // keeps its state, so a PDF regenerated before Word closed can still be saved.
            Dispatcher.Invoke(() =>
            {
                UpdateButtonItem.IsEnabled = false;
                openInWordItem.IsEnabled = true;
                loadItem.IsEnabled = true;
                WordApplication?.DeleteFiles();
            });
        }

        private void WordApplication_Saved()
        {
            // The loop repeats until InUpdating is false, so a save from Word never starts a
            // second UpdateItem_ItemClick on top of one that is running.
            while (true)
            {
                if (InUpdating)
                {
                }
                else
                {
                    break;
                }
            }
            // Runs the same path as the Update button, with null event arguments.
            UpdateItem_ItemClick(UpdateButtonItem, null);
        }

        private async void SaveItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            waiting.Busy = true;
            // Persists the db context, whose tracked Letter holds the newly loaded bytes. Save is
            // enabled only after LoadFile has created db.
            await DatabaseOperator.SaveDatabase(db);
            waiting.Busy = false;
            hasChange = false;
            Updated?.Invoke();
        }

        private async void UpdateItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            InUpdating = true;
            // The view is cached before the current document closes, so the regenerated PDF
            // reopens at the same place.
            CacheScrollAndZoomLevels();
            // The .docx is read again first, so changes saved in Word reach Letter before
            // rendering.
            if (await LoadFile(loadedFilePath))
            {
                _document = new MemoryStream();
                using (WordOperator wordOperator = new())
                {
                    // The PDF is rendered into the new _document. The first callback shows the
                    // busy indicator, the second clears it through UpdateActiveViewer, and the
                    // third shows messages. Item1 of the result tells whether rendering succeeded.
                    if ((await Letters.MakePdfLetterStatic(
                        wordOperator, Letter, _document, showBackground, false,
                        true, true, false,
                        true, isFENLEVEL, () => { Dispatcher.Invoke(() => waiting.Busy = true); },
                        () => { Dispatcher.Invoke(() => UpdateActiveViewer()); },
                        m => { Dispatcher.Invoke(() => Alert.Show(m, "مشاهده نامه", this)); })).Item1)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            // The old document is closed first, which triggers the scroll cache
                            // again, and then the new stream is shown.
                            codeBehindPdfView.CloseDocumentCommand.Execute(null);
                            codeBehindPdfView.DocumentSource = _document;
                        });
                        hasChange = true;
                    }
                }
            }
            else
            {
                // If the source file can no longer be read, Update and Save are disabled and the
                // path is forgotten until a file is loaded again.
                Dispatcher.Invoke(() =>
                {
                    SaveButtonItem.IsEnabled = false;
                    UpdateButtonItem.IsEnabled = false;
                }
                );
                loadedFilePath = string.Empty;
            }
            // Released on both outcomes, so WordApplication_Saved can continue.
            InUpdating = false;
        }

        private async void LoadItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (hasChange && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا از باز کردن فایل مطمئن هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }
            var dlg = new OpenFileDialog
            {
                Title = "متن نامه",
                Filter = "Microsoft Word Files (*.docx)|*.docx"
            };
            if (dlg.ShowDialog() == true)
            {
                if (await LoadFile(dlg.FileName))
                {
                    SaveButtonItem.IsEnabled = true;
                    UpdateButtonItem.IsEnabled = true;
                    loadedFilePath = dlg.FileName;
                    TempWordFileName = Path.GetFileNameWithoutExtension(dlg.FileName);
                    openInWordItem.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Returns true once filePath's bytes are in Letter.tFiles.BiranyFile. On any failure it
        /// shows the message, clears the busy indicator and returns false.
        /// </summary>
        private async Task<bool> LoadFile(string filePath)
        {
            try
            {
                Dispatcher.Invoke(() => waiting.Busy = true);
                var tempFilePath = Path.GetTempFileName();
                // GetTempFileName creates an empty file; deleting it lets File.Copy, which does
                // not overwrite by default, create the copy under that name.
                File.Delete(tempFilePath);
                File.Copy(filePath, tempFilePath);
                using (FileStream stream = File.OpenRead(tempFilePath))
                using (var reader = new BinaryReader(stream))
                {
                    // Only the first call loads the letter and fixes showBackground and
                    // isFENLEVEL; later calls reuse them.
                    if (Letter == null)
                    {
                        db = new LettersDatabaseEntities();
                        Letter = await db.SentLetters.FirstOrDefaultAsync(x => x.LetterId == letterId);
                        showBackground = Letter.CoverTemplate.AllowPrintOnSarbarg;
                        isFENLEVEL = Letters.IsLetterToFENLEVEL(Letter.Recepiants.fkGroupId);
                    }
                    // The whole copy is read as bytes and replaces the letter's stored Word file
                    // on the tracked entity.
                    Letter.tFiles.BiranyFile = reader.ReadBytes((int)stream.Length);
                    Dispatcher.Invoke(() => waiting.Busy = false);
                }
                File.Delete(tempFilePath);
                return true;
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(() =>
                {
                    Alert.Show(ex.Message, "", this);
                    waiting.Busy = false;
                });
                return false;
            }
        }

        /// <summary>
        /// Called when making the updated PDF ends, on success or failure: the viewer is usable
        /// again.
        /// </summary>
        private void UpdateActiveViewer()
        {
            waiting.Busy = false;
        }

        /// <summary>
        /// The viewer is ready, so the busy indicator set by earlier steps is cleared and listeners
        /// waiting for the full load are told.
        /// </summary>
        private void pdfViewer_Loaded(object sender, RoutedEventArgs e)
        {
            waiting.Busy = false;
            CompletelyLoaded?.Invoke();
        }

        private ImageSource MakeDevexpressIcon(string path, bool useDevExpressIcons = true)
        {
            if (useDevExpressIcons)
            {
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(new Uri("pack://application:,,,/DevExpress.Images.v23.2;component/" + path), null, null, null, null,
                        null, true, true);
            }
            else
            {
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(new Uri("pack://application:,,,/Assets/" + path, UriKind.Absolute), null, null, null, null,
                        null, true, true);
            }
        }
    }
}
