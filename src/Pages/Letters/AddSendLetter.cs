/*
 * A WPF window that creates or edits one sent letter through an Entity Framework context supplied
 * by the caller. The constructor chooses add or edit mode and the opening tab, and the Loaded
 * handler fills the lookup lists, numbers new letters and restores tag and extra-signer
 * selections. The user edits the Word body (in an editor window, from a file or by drag-and-drop),
 * merge fields, attachments sent through fileUploader, tags and copy lines. OK commits the grids,
 * copies selections into the entity, saves and raises AddSendLetterClosed with a true flag.
 * Closing any other way raises it with false, and IsShow plus the App keep-alive are set on load
 * and cleared on close.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary;
using Salary.Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Xml.Linq;
using Salary.ViewModels.Letters;
using System.Windows.Controls;
using Salary.Classes.Letters;
using Salary.Models;
using System.Security.Cryptography;
using System.Security.Claims;
using User = Salary.Classes.User;

namespace Salary.Pages.Letters
{
    public partial class AddSendLetter : ModernWindow
    {
        /// <summary>
        /// Static, so it is shared by every instance: Loaded sets it to true and a completed close
        /// sets it to false.
        /// </summary>
        public static bool IsShow { get; set; }

        /// <summary>
        /// The entity being edited. For a new letter the constructor builds it with the user's
        /// company, the current time, the default attachment text and the user's confidentiality
        /// level.
        /// </summary>
        private SentLetters Letter { get; set; }
        /// <summary>
        /// Context owned by the caller; every add, remove and save in this window goes through it.
        /// </summary>
        private LettersDatabaseEntities db;
        /// <summary>
        /// True when no letter was passed; only then is the letter added to SentLetters on OK.
        /// </summary>
        private bool IsAddingMode;
        /// <summary>
        /// Set after a successful save so the Closing handler does not also raise the cancelled
        /// form of AddSendLetterClosed.
        /// </summary>
        private bool OkClose;
        public event AddSendLetterClosedDlg AddSendLetterClosed;
        /// <summary>
        /// TextId the letter had when loaded, or 0 when it had none; after a save that changed
        /// TextId, the tFiles row with this id is deleted.
        /// </summary>
        private int InitFileId;
        /// <summary>
        /// views picks the starting tab (Attachments also puts the new-row line at the bottom) and
        /// is stored on the view model as Shows, which CloseOnOK checks before the attachment
        /// warning.
        /// </summary>
        public AddSendLetter(LettersDatabaseEntities database, SentLetters letter = null, AddSendLetterViews views = AddSendLetterViews.All)
        {
            InitializeComponent();
            IsAddingMode = letter == null;
            db = database;
            if (views == AddSendLetterViews.Attachments)
            {
                tabControl.SelectedItem = this.tabAttachments;
                this.attachmentGrid.NewRowPosition = GridViewNewRowPosition.Bottom;
            }
            else if (views == AddSendLetterViews.Tags)
                tabControl.SelectedItem = this.tabTags;
            ViewModel.Shows = views;

            if (letter == null)
            {
                var confLevel = User.GetLetterPermissionLevel();
                Letter = new SentLetters() { Company = User.CompanyId, Date = DateTime.Now, Attachment = "ندارد", fkCofidentailityLevelId = confLevel };
            }
            else
            {
                Letter = letter;
            }

            // Database loading waits for Loaded so the queries run after the window has appeared.
            Loaded += AddLetter_Loaded;

            Closing += AddSendLetter_Closing;

        }

        /// <summary>
        /// If the text editor window is open it is asked to close first; when Instance is still set
        /// afterwards, the editor stayed open and this close is cancelled.
        /// </summary>
        private void AddSendLetter_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (RichTextBox.Instance != null)
            {
                RichTextBox.Instance.Close();
                if (RichTextBox.Instance != null)
                {
                    e.Cancel = true;
                    return;
                }

            }
            IsShow = false;
            App.ReleaseFromKeepAlive();
            if (!OkClose)
                AddSendLetterClosed?.Invoke(Letter, false, false);
        }
        /// <summary>
        /// Every list is limited to the current company and, where the table has the flag, to rows
        /// not deleted; confidentiality levels are limited to ids up to the user's permission
        /// level.
        /// </summary>
        private async Task FillComboBoxes()
        {
            int confLevel = User.GetLetterPermissionLevel();
            cmbGroups.ItemsSource = await db.Groups.Where(x => x.Company == User.CompanyId && x.IsDeleted == false).OrderBy(x => x.Title).ToListAsync();
            // The copy-group combo shares the same list object as the main group combo.
            this.cmbCopyGroups.ItemsSource = cmbGroups.ItemsSource;
            cmbSigners.ItemsSource = await db.Signers_View.Where(x => x.Comany == User.CompanyId && x.IsDeleted == false && x.IsLetterSigner == true).OrderBy(x => x.Title).ToListAsync();
            cmbStmaps.ItemsSource = await db.Stamps_View.Where(x => x.Company == User.CompanyId && x.IsDeleted == false).OrderBy(x => x.Description).ToListAsync();
            cmbTemplate.ItemsSource = await db.CoverTemplate.Where(x => x.Company == User.CompanyId && x.IsDeleted == false).ToListAsync();
            cmbTextTemplate.ItemsSource = await db.TextTemplate.Where(x => x.Company == User.CompanyId && x.IsDeleted == false).ToListAsync();
            cmbCofidentailityLevel.ItemsSource = await db.ConfidentialityLevel.Where(x => x.Id <= confLevel).ToListAsync();

            // Recipients are only loaded into the context, not bound here, so later lookups
            // through the context find them locally.
            await db.Recepiants.Where(x => x.Groups.Company == User.CompanyId && x.IsDeleted == false).LoadAsync();
            this.cmbOtherSignerGrid.ItemsSource = await db.Signers.Where(x => x.Comany == User.CompanyId && x.IsDeleted == false).ToListAsync();
        }
        /// <summary>
        /// Any exception during loading is reported as a connection error, and the waiting
        /// indicator is cleared in every case.
        /// </summary>
        private async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                await FillComboBoxes();
                await db.Tags.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                // Bound to a filtered view of Tags.Local, so tags added to the context later
                // appear only after ItemsSource is reassigned, as the tag buttons do.
                cmbTagsGrid.ItemsSource = db.Tags.Local.Where(x => x.CompanyId == User.CompanyId);
                ViewModel.Letter = Letter;
                // A ShownId of 0 marks a letter without a number: it gets the company's highest
                // ShownId plus one, or 1000 when the company has none (highest 1042 gives 1043).
                // The number is chosen at load time, not at save time.
                if (ViewModel.Letter.ShownId == 0)
                {
                    int[] ids = await db.SentLetters.Where(x => x.Company == User.CompanyId).OrderByDescending(x => x.ShownId).Select(x => x.ShownId).Take(1).ToArrayAsync();
                    int newId;
                    if (ids.Length == 0)
                        newId = 1000;
                    else
                        newId = ids[0] + 1;
                    ViewModel.Letter.ShownId = newId;
                }
                else
                {
                    // In edit mode the combos are filled from the letter's collections, because
                    // CloseOnOK rebuilds those collections from the combo selections.
                    foreach (var tag in ViewModel.Letter.Tags)
                    {
                        this.cmbTags.SelectedItems.Add(tag);
                    }
                    foreach (var signer in ViewModel.Letter.Signers1)
                    {
                        this.cmbOtherSigners.SelectedItems.Add(signer);
                    }
                    if (ViewModel.Letter.TextId.HasValue)
                        InitFileId = ViewModel.Letter.TextId.Value;
                }
            }
            catch
            {
                DatabaseOperator.ConnectError(null, this);
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        private async void AddLetter_Loaded(object sender, RoutedEventArgs e)
        {
            IsShow = true;
            App.KeepAlive();
            await this.InitAsync();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            await CloseOnOK(false);
        }
        /// <summary>
        /// CommitEdit returns false when the pending row edit fails validation; the user is alerted
        /// and the result is passed back.
        /// </summary>
        bool CheckGrid(RadGridView grid)
        {
            var res = grid.CommitEdit();
            if (!res)
                Alert.Show("خطاها را بررسی کنید", Title, this);
            return res;
        }
        /// <summary>
        /// show is forwarded as the third argument of AddSendLetterClosed so the listener can tell
        /// OK from OK-and-show.
        /// </summary>
        private async Task CloseOnOK(bool show)
        {

            // The merge-list grid is checked before the attachment grid; the first grid that fails
            // selects its tab and stops the save.
            var lis = new Dictionary<RadGridView, RadTabItem>() { { this.mergListGrid, this.tabMergeList }, { this.attachmentGrid, this.tabAttachments } };
            foreach (var item in lis)
            {
                if (!CheckGrid(item.Key))
                {
                    tabControl.SelectedItem = item.Value;
                    return;
                }
            }
            // Only in the full view, when attachments exist but the attachment text is still the
            // constructor's default, the user must confirm before saving.
            if (ViewModel.Shows == AddSendLetterViews.All && !string.IsNullOrEmpty(ViewModel.Letter.Attachment) && ViewModel.Letter.tAttachment.Count > 0 && ViewModel.Letter.Attachment.Trim() == "ندارد" &&
                ModernDialog.ShowMessage("این نامه دارای پیوست است اما در عبارت پیوست «ندارد» نوشته شده است" + Environment.NewLine + "آیا ادامه می‌دهید؟", "ذخیره نامه", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;


            // In edit mode the letter is already tracked by the context, so only a new letter is
            // added.
            if (IsAddingMode)
            {
                db.SentLetters.Add(ViewModel.Letter);
            }
            // Tags and extra signers are cleared and refilled from the combos, so the saved links
            // match exactly what is selected.
            var tags = ViewModel.Letter.Tags;
            tags.Clear();
            foreach (var tag in this.cmbTags.SelectedItems)
            {
                tags.Add((Tags)tag);
            }
            var signers1 = ViewModel.Letter.Signers1;
            signers1.Clear();
            foreach (var signer in this.cmbOtherSigners.SelectedItems)
            {
                signers1.Add((Models.Signers)signer);
            }
            ViewModel.Waiting = true;
            // When the save fails the window stays open and only the waiting indicator is cleared.
            if (await DatabaseOperator.SaveDatabase(db))
            {
                // If the text file was replaced or removed, the previous tFiles row is deleted in
                // a second save: InitFileId 7 with TextId now null or another id removes row 7.
                if (InitFileId > 0 && ViewModel.Letter.TextId != InitFileId)
                {
                    var old = await db.tFiles.FirstOrDefaultAsync(x => x.Id == InitFileId);
                    if (old != null)
                        db.tFiles.Remove(old);
                    await DatabaseOperator.SaveDatabase(db);
                }
                OkClose = true;
                AddSendLetterClosed?.Invoke(Letter, true, show);
                Close();
            }
            ViewModel.Waiting = false;
        }

        /// <summary>
        /// Opens the editor as a modeless window; the splash stays until the editor reports
        /// CompletelyLoaded, and the waiting indicator stays on until the editor closes.
        /// </summary>
        private void BtnShowRichText_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            Salary.Classes.SplashScreen splash = new Salary.Classes.SplashScreen(this);
            splash.Show("Letters", "Showing Document");
            RichTextBox dlg = new RichTextBox(this.ViewModel.Letter);

            dlg.CompletelyLoaded += (s) =>
            {
                splash.Close();
            };
            dlg.Loaded += (s, ee) =>
            {
                splash.UpdateStatus("Loading Document ...");
            };
            dlg.Closed += (s, ee) =>
            {
                ViewModel.Waiting = false;
                // Content still byte-equal to the blank WordTemplete resource counts as no text,
                // so an existing text link is dropped; any other content is stored in the letter's
                // tFiles.
                if (!dlg.CurrentFile.SequenceEqual(Properties.Resources.WordTemplete))
                {
                    if (ViewModel.Letter.TextId == null)
                    {
                        // A letter without text gets a new tFiles and TextId 0, a non-null marker
                        // that the other handlers read as "has text" before the save assigns a
                        // real id.
                        ViewModel.Letter.tFiles = new tFiles();
                        ViewModel.Letter.TextId = 0;
                    }
                    ViewModel.Letter.tFiles.BiranyFile = dlg.CurrentFile;
                }
                else if (ViewModel.Letter.TextId != null)
                {
                    ViewModel.Letter.tFiles = null;
                    ViewModel.Letter.TextId = null;
                }

            };
            splash.UpdateStatus("Loading...");
            dlg.Show();
        }

        /// <summary>
        /// Asks before replacing existing text, then loads the chosen .docx.
        /// </summary>
        private async void BtnSelectWordFile_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Letter.TextId != null && ModernDialog.ShowMessage("فایل متن موجود است؟ آیا می خواهید آن را جایگزین کنید؟", this.Title, MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var dlg = new Microsoft.Win32.OpenFileDialog() { Filter = "Microsoft Word Files (*.docx)|*.docx", Title = "انتخاب متن" };
            if (dlg.ShowDialog() == true)
            {
                await LoadWordFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Runs on a worker thread; errors are shown through the Dispatcher because Alert needs the
        /// UI thread.
        /// </summary>
        private async Task LoadWordFile(string filePath)
        {
            await Task.Run(() =>
            {
                try
                {
                    ViewModel.Waiting = true;
                    // GetTempFileName creates an empty file, so it is deleted first to let
                    // File.Copy, which does not overwrite, succeed; the bytes are read from this
                    // copy, not from the source.
                    string tempFileName = Path.GetTempFileName();
                    File.Delete(tempFileName);
                    File.Copy(filePath, tempFileName);
                    using (FileStream fs = File.OpenRead(tempFileName))
                    {
                        using (BinaryReader br = new BinaryReader(fs))
                        {
                            if (ViewModel.Letter.TextId == null)
                            {
                                ViewModel.Letter.tFiles = new tFiles();
                                ViewModel.Letter.TextId = 0;
                            }
                            // The file length is cast to int, so the whole file is read in one
                            // call into the letter's tFiles.
                            ViewModel.Letter.tFiles.BiranyFile = br.ReadBytes((int)fs.Length);
                        }
                    }

                    File.Delete(tempFileName);
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() =>
                    {
                        Alert.Show(ex.Message, this.Title, this);
                    });
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            });
        }
        /// <summary>
        /// Writes the stored text bytes to the chosen file on a worker thread; any exception,
        /// including a letter with no tFiles, is shown as an alert.
        /// </summary>
        private async void BtnDownLoadFile_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.SaveFileDialog() { Filter = "Microsoft Word Files (*.docx)|*.docx", Title = "دانلود متن" };
            if (dlg.ShowDialog() == true)
            {
                await Task.Run(() =>
                {
                    try
                    {
                        ViewModel.Waiting = true;

                        using (Stream str = dlg.OpenFile())
                        {
                            str.Write(ViewModel.Letter.tFiles.BiranyFile, 0, ViewModel.Letter.tFiles.BiranyFile.Length);
                        }

                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            Alert.Show(ex.Message, this.Title, this);
                        });
                    }
                    finally
                    {
                        ViewModel.Waiting = false;
                    }
                });
            }
        }

        private async void btnOKandShow_Click(object sender, RoutedEventArgs e)
        {
            // Letter is pointed at the view model's letter so AddSendLetterClosed receives the
            // entity that was saved.
            Letter = this.ViewModel.Letter;
            await CloseOnOK(true);
        }

        /// <summary>
        /// Only unlinks the text; the old file row is deleted by CloseOnOK after the next
        /// successful save, through InitFileId.
        /// </summary>
        private void BtnDeleteFile_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Letter.TextId = null;
            ViewModel.Letter.tFiles = null;
        }

        /// <summary>
        /// The replace confirmation comes before the dropped file is checked; "FileNameW" yields
        /// the dropped paths, only the first is used, and only an exact lower-case ".docx"
        /// extension is loaded.
        /// </summary>
        private async void Button_Drop(object sender, DragEventArgs e)
        {
            if (ViewModel.Letter.TextId != null && ModernDialog.ShowMessage("فایل متن موجود است؟ آیا می خواهید آن را جایگزین کنید؟", this.Title, MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            try
            {
                var path = (e.Data.GetData("FileNameW") as string[])[0];
                if (Path.GetExtension(path) == ".docx")
                {
                    await LoadWordFile(path);
                }
            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, this.Title, this);
            }
        }

        /// <summary>
        /// After confirmation each deleted merge row is also removed from the context; a failure on
        /// one row is ignored and the rest continue.
        /// </summary>
        private void mergListGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "متغییر‌ها", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                    try
                    {
                        db.MergeList.Remove(item as MergeList);
                    }
                    catch { }
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// A new row starts in the first column with the keyboard switched to English.
        /// </summary>
        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var grid = e.OwnerGridViewItemsControl;
            grid.CurrentColumn = grid.Columns[0];
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
        }

        /// <summary>
        /// The Value column switches the keyboard to Persian and the Title column to English.
        /// </summary>
        private void grid_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            if (e.Cell.Column.UniqueName == "Value")
                InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
            else if (e.Cell.Column.UniqueName == "Title")
                InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
        }

        /// <summary>
        /// Adds merge when its title is not in list yet; otherwise only the existing entry's Type
        /// is overwritten.
        /// </summary>
        private static void AddMailMerge(List<MergeList> list, MergeList merge)
        {
            var ex = list.FirstOrDefault(x => x.Title == merge.Title);
            if (ex == null)
            {
                list.Add(merge);
                return;
            }
            ex.Type = merge.Type;
        }

        /// <summary>
        /// Scans the Word bytes on a worker thread and skips fields named sign or stamp in any
        /// case. titles is shared across calls, so the first file that contains a title supplies
        /// its entry.
        /// </summary>
        private static async Task GetMailMerges(byte[] file, HashSet<string> titles, List<MergeList> mergeList)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                memory.Write(file, 0, file.Length);
                memory.Seek(0, SeekOrigin.Begin);
                await Task.Run(() =>
                {
                    foreach (var item in WordOperator.GetMailMerges(memory))
                    {
                        if (item.Title.ToLower() != "sign" && item.Title.ToLower() != "stamp")
                        {
                            if (titles.Add(item.Title))
                                mergeList.Add(item);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Reconciles the letter's merge list with the fields found in, in order, the text
        /// template, the cover template and the letter's own text. With saved {A, B} and files
        /// holding {B, C}: A is removed, B keeps its Value with an updated Type, and C is added.
        /// </summary>
        public static async Task ApplyMailMerges(SentLetters letter, LettersDatabaseEntities db)
        {
            if (letter.MergeList == null)
            {
                letter.MergeList = new List<MergeList>();
            }
            var mergeList = letter.MergeList;
            HashSet<string> titles = new HashSet<string>();
            List<MergeList> list = new List<MergeList>();

            // fkTextTemplate is nullable and is used only when set and positive; fkTemplete is
            // used when positive.
            if (letter.fkTextTemplate != null && letter.fkTextTemplate > 0)
            {
                var txt = await db.TextTemplate.Where(x => x.TextTemplateId == letter.fkTextTemplate).Include(x => x.tFiles).FirstOrDefaultAsync();
                await GetMailMerges(txt.tFiles.BiranyFile, titles, list);
            }

            if (letter.fkTemplete > 0)
            {
                var temp = await db.CoverTemplate.Where(x => x.TemplateId == letter.fkTemplete).Include(x => x.tFiles).FirstOrDefaultAsync();
                await GetMailMerges(temp.tFiles.BiranyFile, titles, list);
            }

            if (letter.TextId != null)
            {
                await GetMailMerges(letter.tFiles.BiranyFile, titles, list);
            }
            // Walks backwards because items are removed from the collection during the loop.
            for (int i = mergeList.Count - 1; i >= 0; i--)
            {
                var item = mergeList.ElementAt(i);
                var ex = list.FirstOrDefault(x => x.Title == item.Title);
                if (ex != null)
                    item.Type = ex.Type;
                else
                {
                    mergeList.Remove(item);
                    try
                    {
                        // Removing from the context may throw, for example for an item the context
                        // does not track; the error is ignored because the item is already out of
                        // the collection.
                        db.MergeList.Remove(item);
                    }
                    catch { }
                }
            }
            // New entries are created through the context and take Value and Type from the scan,
            // only for titles not already in the list.
            HashSet<string> titlesDb = new HashSet<string>(mergeList.Select(m => m.Title));
            foreach (var item in list)
            {
                if (!titlesDb.Contains(item.Title))
                {
                    var v = db.MergeList.Create();
                    v.Title = item.Title;
                    v.Value = item.Value;
                    v.Type = item.Type;
                    mergeList.Add(v);
                }
            }
        }
        /// <summary>
        /// Passes Letter, which InitAsync made the same object as the view model's letter, then
        /// rebinds the grid to show the reconciled list.
        /// </summary>
        private async void BtnGetMailMerges_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ViewModel.Waiting = true;
                await AddSendLetter.ApplyMailMerges(Letter, db);
                this.mergListGrid.Rebind();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }
        /// <summary>
        /// The row comes from the button's CommandParameter. The upload is stored under a new GUID
        /// name with the original extension, and FileName is set only after a successful upload.
        /// </summary>
        private async void BtnUploadAttachment_Click(object sender, RoutedEventArgs e)
        {
            tAttachment attachment = (sender as System.Windows.Controls.Button).CommandParameter as tAttachment;
            if (!string.IsNullOrEmpty(attachment.FileName) && ModernDialog.ShowMessage("فایل موجود است؟ آیا می خواهید آن را جایگزین کنید؟", "انتخاب فایل", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var dlg = new Microsoft.Win32.OpenFileDialog() { Filter = "All Files (*.*)|*.*", Title = "انتخاب فایل" };
            if (dlg.ShowDialog() == true)
            {
                string fileName = $"{Guid.NewGuid()}{Path.GetExtension(dlg.FileName)}";
                try
                {
                    using (Stream str = dlg.OpenFile())
                    {
                        var list = new List<UploadDownloadArg> { new UploadDownloadArg(str, fileName) };
                        var r = await fileUploader.StartUpload(list);
                        if (!r.success)
                        {
                            Alert.Show(r.error, "آپلود فایل", this);
                            return;
                        }
                        attachment.FileName = fileName;
                        this.attachmentGrid.CommitEdit();
                    }
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "انتخاب فایل", this);
                }
            }
        }

        /// <summary>
        /// Downloads the stored file into the given stream; on failure it alerts the user and
        /// returns false, leaving the stream to the caller.
        /// </summary>
        private async Task<bool> DownloadAttachmentAsync(Stream stream, string fileName)
        {

            var r = await fileUploader.StartDownload(new List<UploadDownloadArg> { new UploadDownloadArg(stream, fileName) });
            if (!r.success)
            {
                Alert.Show(r.error, "دانلود فایل", this);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The save dialog defaults to the attachment's description and its stored extension; if
        /// the download fails, the partly written file is deleted after its stream is closed.
        /// </summary>
        private async void BtnDownloadAttachment_Click(object sender, RoutedEventArgs e)
        {

            tAttachment attachment = (sender as System.Windows.Controls.Button).CommandParameter as tAttachment;
            string ext = Path.GetExtension(attachment.FileName);
            var dlg = new Microsoft.Win32.SaveFileDialog() { Filter = $"*{ext}|*{ext}", Title = "انتخاب فایل", FileName = attachment.Description };
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    var ok = true;
                    using (Stream str = dlg.OpenFile())
                    {
                        ok = await DownloadAttachmentAsync(str, attachment.FileName);
                    }
                    if (!ok)
                        File.Delete(dlg.FileName);

                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "دانلود فایل", this);
                }
            }
        }
        /// <summary>
        /// Downloads to a temp path with the attachment's extension and opens it with the program
        /// the shell associates with that extension.
        /// </summary>
        private async void BtnShowAttachment_Click(object sender, RoutedEventArgs e)
        {
            tAttachment attachment = (sender as System.Windows.Controls.Button).CommandParameter as tAttachment;
            string tempFileName = Path.ChangeExtension(Path.GetTempFileName(), Path.GetExtension(attachment.FileName));
            try
            {
                var ok = true;
                using (FileStream str = File.Create(tempFileName))
                {
                    ok = await DownloadAttachmentAsync(str, attachment.FileName);

                }
                if (ok)
                {
                    Process.Start(tempFileName);
                }
            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, "دانلود فایل", this);
            }
        }

        private void BtnAddNewAttachment_Click(object sender, RoutedEventArgs e)
        {
            attachmentGrid.BeginInsert();
        }

        /// <summary>
        /// After confirmation each deleted attachment row is removed from the context; errors on
        /// single rows are ignored.
        /// </summary>
        private void attachmentGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "پیوست‌ها", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                    try
                    {
                        var val = item as tAttachment;
                        var name = val.FileName;
                        db.tAttachment.Remove(val);
                    }
                    catch { }
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Reloads all lookup lists, then reselects the previous group and recipient by id from the
        /// new lists. The group is cleared first, and when an id is gone, First throws and the
        /// exception is swallowed, leaving that selection empty.
        /// </summary>
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            try
            {
                await this.FillComboBoxes();
            }
            catch
            {
                DatabaseOperator.ConnectError();
                ViewModel.Waiting = false;
                return;
            }
            if (cmbGroups.SelectedItem != null)
            {
                int groupId = (cmbGroups.SelectedItem as Groups).GroupId;
                int respId = 0;
                if (cmbRecepiants.SelectedItem != null)
                {
                    respId = (cmbRecepiants.SelectedItem as Models.Recepiants).RecepiantId;
                }
                cmbGroups.SelectedItem = null;
                try
                {
                    cmbGroups.SelectedItem = (cmbGroups.ItemsSource as IEnumerable).OfType<Groups>().First(x => x.GroupId == groupId);
                    if (respId > 0)
                        cmbRecepiants.SelectedItem = (cmbRecepiants.ItemsSource as IEnumerable).OfType<Models.Recepiants>().First(x => x.RecepiantId == respId);
                }
                catch
                { }
            }
            ViewModel.Waiting = false;
        }

        /// <summary>
        /// Rejects a name already present in the context's local tags (exact match); a new tag is
        /// added to the context and selected, and it is stored only when OK saves.
        /// </summary>
        private void BtnAddNewTag_Click(object sender, RoutedEventArgs e)
        {
            cmbTags.CloseDropDown();
            AddTag dlg = new AddTag(null);
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    ViewModel.Waiting = true;
                    if (db.Tags.Local.Any(x => x.Name == dlg.Tags))
                    {
                        DatabaseOperator.ShowMessage("افزودن تگ", "تگ تکراری است", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        var newTag = new Tags() { Name = dlg.Tags, CompanyId = User.CompanyId };
                        db.Tags.Add(newTag);
                        this.cmbTags.SelectedItems.Add(newTag);
                        // Clearing ItemsSource before reassigning it makes the grid re-read the
                        // filtered local tags.
                        this.cmbTagsGrid.ItemsSource = null;
                        this.cmbTagsGrid.ItemsSource = db.Tags.Local.Where(x => x.CompanyId == User.CompanyId);
                    }
                }
                catch
                {
                    DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            }
        }

        /// <summary>
        /// Delete removes the tag from the selection in all cases, but from the context only when
        /// no other letter uses it. A rename is refused when another tag already has the new name.
        /// </summary>
        private void BtnEditTag_Click(object sender, RoutedEventArgs e)
        {
            Tags row = (sender as RadButton).CommandParameter as Tags;
            cmbTags.CloseDropDown();
            AddTag dlg = new AddTag(row.Name);
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    ViewModel.Waiting = true;
                    if (dlg.IsDeleted)
                    {
                        if (this.cmbTags.SelectedItems.Contains(row))
                            this.cmbTags.SelectedItems.Remove(row);
                        if (row.SentLetters != null && row.SentLetters.Count(x => x.LetterId != this.ViewModel.Letter.LetterId) > 0)
                        {
                            DatabaseOperator.ShowMessage("حذف تگ", "امکان حذف تگ استفاده شده وجود ندارد", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            db.Tags.Remove(row);
                    }
                    else
                    {
                        if (db.Tags.Local.Any(x => x.Name == dlg.Tags && x.Id != row.Id))
                        {
                            DatabaseOperator.ShowMessage("افزودن تگ", "تگ تکراری است", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            row.Name = dlg.Tags;

                    }
                    this.cmbTagsGrid.ItemsSource = null;
                    this.cmbTagsGrid.ItemsSource = db.Tags.Local.Where(x => x.CompanyId == User.CompanyId);
                }
                catch (Exception)
                {
                    DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            }
        }

        private void GridOtherSigners_Deleting(object sender, GridViewDeletingEventArgs e)
        {

        }

        /// <summary>
        /// Appends one copy line: the group description alone, or the recipient's full name and job
        /// title followed by it, on a new line after any existing text.
        /// </summary>
        private void BtnAddCopy_Click(object sender, RoutedEventArgs e)
        {
            if (this.cmbCopyGroups.SelectedItem == null)
                return;
            var group = this.cmbCopyGroups.SelectedItem as Groups;
            if (group == null)
                return;
            string text;
            var recepiant = this.cmbCopyRecepiants.SelectedItem as Models.Recepiants;
            if (recepiant == null)
                text = group.Description;
            else
                text = recepiant.FullName + " " + recepiant.JobTitle + " " + group.Description;
            if (string.IsNullOrWhiteSpace(ViewModel.Letter.Copy))
                ViewModel.Letter.Copy = text;
            else
                ViewModel.Letter.Copy += Environment.NewLine + text;
        }
    }
}
