/*
 * Lists sent letters in a grid and runs the per-row actions on them: add, edit, copy, delete,
 * show, sign, remove the signature, email, request a signature by SMS, filter by tag and download
 * the text. Most handlers take the row from the clicked button's CommandParameter and work through
 * the shared ViewModel.DataBase context. They set ViewModel.Waiting around the work and usually
 * finish with ViewModel.FillData(grid) to reload the list. Letter PDFs are built by merging a Word
 * template and the letter text through WordOperator; MakePdf then adds optional backgrounds and
 * signs. Signing makes up to four PDF variants, uploads them through fileUploader and marks the
 * letter signed, while showing a signed letter downloads a stored variant instead of rebuilding
 * it.
 */
using FirstFloor.ModernUI.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Reporting;
using Telerik.Windows.Data;
using DataTable = System.Data.DataTable;

namespace Salary.Pages.Letters
{

    public partial class Letters : UserControl, IPageContent
    {
        /// <summary>
        /// Milliseconds awaited after each of the first three PDF variants in UploadLetters, before
        /// the next variant is made. No delay follows the fourth variant, which is made with
        /// background and copy.
        /// </summary>
        private const int DelayBetweenMakingLetters = 10;

        public Letters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the page is entered. If the permission check called with 1 and true fails,
        /// setting Cancel stops navigation, so the page never loads its data.
        /// </summary>
        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {
            if (!Classes.User.CheckPermissionOfShowingLetters(1, true))
            {

                e.Cancel = true;
            }
        }

        public async Task OnNavigatedTo()
        {
            // Filters are cleared before the load on every arrival, so tag filters that
            // BtnSelectTag_Click left on the grid do not carry over from an earlier visit.
            Classes.DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData(grid);
        }

        /// <summary>
        /// Nothing needs to happen when leaving the page, but the IPageContent interface requires
        /// this member, as it does OnNavigatedFrom below.
        /// </summary>
        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {

        }

        public void OnNavigatedFrom()
        {

        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Manual reload. The bool returned by FillData is not used here.
            await ViewModel.FillData(grid);
        }

        /// <summary>
        /// Opens the add/send-letter window on the shared context, optionally with an existing
        /// letter and limited to one view such as Attachments or Tags. The caller's action runs
        /// only when the window closes with a true result. It receives the saved SentLetters
        /// instance and a flag that asks to display it afterwards.
        /// </summary>
        private void ShowAddLetter(Models.LettersDatabaseEntities database, Action<Models.SentLetters, bool> action, Models.SentLetters letter = null, ViewModels.Letters.AddSendLetterViews views = ViewModels.Letters.AddSendLetterViews.All)
        {

            // Only one such window may be open at a time. A second request shows an alert and
            // returns without creating another window.
            if (AddSendLetter.IsShow)
            {
                Classes.Alert.Show("این پنجره قبلاً باز شده است", "نامه ها", this);
                return;
            }
            var addSendLetter = new AddSendLetter(database, letter,  views);
            addSendLetter.AddSendLetterClosed += (instance, resualt, showLetter) =>
            {
                if (resualt)
                {
                    action.Invoke(instance, showLetter);
                }
                else
                {
                    // A false result rolls back pending changes on the shared context. These
                    // include edits made in the window and, for copies, the clone that
                    // BtnCopy_Click added before opening it, so the next save on the context does
                    // not carry them.
                    Classes.UndoChangesHelper.UndoDbContext(database);
                }
            };
            addSendLetter.Show();
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // After a new letter is saved, the grid is reloaded. Only if the reload succeeds is
            // the new row found by LetterId and, on request, opened in the show dialog as a
            // preview (isPreview true), which rebuilds the PDF from the database.
            ShowAddLetter( ViewModel.DataBase, async (letter, showLetter) =>
            {
                if(await ViewModel.FillData(grid))
                {
                    // First throws InvalidOperationException if the reloaded list does not contain
                    // the letter's id.
                    var row = ViewModel.Letters.First(x => x.LetterId == letter.LetterId);
                    if (showLetter)
                    {
                        await ShowLetterDialog(row, true);
                    }
                }
            });
        }

        /// <summary>
        /// Only unsigned rows may be edited; signed rows only get an alert. The entity is loaded
        /// together with its tAttachment collection and passed to ShowAddLetter. The close callback
        /// reloads the grid and can show the letter, as in the add path.
        /// </summary>
        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var row = (sender as Button).CommandParameter as Models.Letters_View;
                if (!row.IsSigned)
                {
                    ViewModel.Waiting = true;
                    // Waiting is set before the query and cleared in finally. The window is opened
                    // with Show, so Waiting clears right after it appears, not when it closes.
                    var letter = await ViewModel.DataBase.SentLetters.Include(x => x.tAttachment).FirstOrDefaultAsync(x => x.LetterId == row.LetterId);

                    ShowAddLetter(ViewModel.DataBase, async (letter, showLetter) =>
                    {
                        if(await ViewModel.FillData(grid))
                        {
                            var row = ViewModel.Letters.First(x => x.LetterId == letter.LetterId);
                            if (showLetter)
                            {
                                await ShowLetterDialog(row, true);
                            }
                        }
                    }, letter);
                }
                else
                {
                    Classes.Alert.Show("امکان ویرایش نامه امضا شده وجود ندارد", "نامه", this);
                }
            }
            catch
            {
                // A failure in the query or while opening the window is reported as a connection
                // error.
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Deletes an unsigned letter after the user confirms. Raw SQL bypasses change tracking:
        /// first the letter's TextId is read, then its SentLetters row is deleted, then the tFiles
        /// row it pointed to. TextId must be read first because the row that holds it is gone after
        /// the delete.
        /// </summary>
        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            var row = (sender as Button).CommandParameter as Models.Letters_View;
            var letterId = row.LetterId;
            if (row.IsSigned)
            {
                Classes.Alert.Show("امکان حذف نامه امضا شده وجود ندارد", "حذف نامه", this);
                return;
            }
            if (ModernDialog.ShowMessage("آیا از حذف نامه مطمئن هستید؟", "حذف نامه", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;

            try
            {
                ViewModel.Waiting = true;
                // SqlQuery<int?> with FirstOrDefaultAsync gives null both when TextId is NULL and
                // when no row matches. In either case no tFiles delete follows.
                var fieldId = await ViewModel.DataBase.Database.SqlQuery<int?>("SELECT TextId from [dbo].[SentLetters] WHERE LetterId = (@p0)", letterId).FirstOrDefaultAsync();
                // letterId is passed as positional parameter @p0, not concatenated into the SQL
                // text.
                await ViewModel.DataBase.Database.ExecuteSqlCommandAsync("DELETE FROM [dbo].[SentLetters] WHERE LetterId = (@p0)", letterId);
                if (fieldId.HasValue)
                {
                    // The text file row is removed after the letter row, so by then this letter no
                    // longer references it.
                    await ViewModel.DataBase.Database.ExecuteSqlCommandAsync("DELETE FROM [dbo].[tFiles] WHERE Id = (@p0)", fieldId.Value);
                }
                // The grid is reloaded so the deleted row disappears. A failure in any of the
                // three statements or the reload goes to the connection-error alert, and any
                // statements that already ran are not reversed.
                await ViewModel.FillData(grid);
            }
            catch (Exception)
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }

        }

        /// <summary>
        /// Returns the background bytes that MakePdf overlays on the letter. CompanyId 1 selects
        /// one pair of resources and any other company id selects the other pair. Within a pair,
        /// isFENLEVEL picks the FENLEVEL variant. For example, CompanyId 2 with isFENLEVEL false
        /// returns the plain resource of the second pair.
        /// </summary>
        private static byte[] GetBackgroundFile(bool isFENLEVEL)
        {
            if (Classes.User.CompanyId == 1)
            {
                return isFENLEVEL ? Properties.Resources.A4_OMEGA_FENLEVEL : Properties.Resources.A4_Omega;
            }
            else
            {
                return isFENLEVEL ? Properties.Resources.A4_Sarir_FENLEVEL : Properties.Resources.A4_Sarir;
            }
        }

        /// <summary>
        /// Writes the letter PDF into ms and returns whether that worked. Non-preview requests use
        /// stored files. If the row has no FileName yet, UploadLetter first makes and uploads the
        /// variants, then the grid is reloaded and the refreshed row is used. Preview requests
        /// instead rebuild the PDF from the database through MakePdfLetter. Either way, the caller
        /// receives the document through ms.
        /// </summary>
        private async Task<bool> GetLetter(Stream ms, Models.Letters_View letter, bool showBackground, bool farsiNumbers, bool showWithWord,
            bool isPreview, bool sign, bool showCopyOfLetter)
        {
            #region Download
            if (!isPreview)
            {
                if (string.IsNullOrEmpty(letter.FileName))
                {
                    if (await UploadLetter(letter))
                    {
                        await ViewModel.FillData(grid);
                        // The row is fetched again after the reload because the old row object
                        // does not hold the file names UploadLetter just stored.
                        letter = ViewModel.Letters.First(x => x.LetterId == letter.LetterId);
                    }
                    else
                    {
                        return false;
                    }
                }
                // The variant is picked from the two flags. Background and copy select
                // FileNameWithSarbargAndCopy. Background alone selects FileNameWithSarbarg. Copy
                // alone selects FileNameWithCopy. Neither selects FileName. For example,
                // showBackground false with showCopyOfLetter true downloads FileNameWithCopy.
                var filename = letter.FileName;
                if (showBackground)
                {
                    if (showCopyOfLetter)
                    {
                        filename = letter.FileNameWithSarbargAndCopy;
                    }
                    else
                    {
                        filename = letter.FileNameWithSarbarg;
                    }
                }
                else if (showCopyOfLetter)
                {
                    filename = letter.FileNameWithCopy;
                }
                // The download writes into the caller's stream. The returned tuple carries a
                // success flag and an error text for the alert.
                var result = await fileUploader.StartDownload(new List<UploadDownloadArg> { new UploadDownloadArg(ms, filename) });
                if (!result.success)
                {
                    var msg = result.error;
                    // When the error equals this one specific message, a second line is added
                    // telling the user to sign the letter again. Signing makes and uploads the
                    // files anew with fresh names.
                    if (result.error == "فایل یافت نشد")
                    {
                        msg = result.error + Environment.NewLine + "برای حل این مشکل نامه را مجدد امضا کنید";
                    }
                    Classes.Alert.Show(msg, "دانلود فایل", this);
                    return false;
                }
            }
            #endregion
            #region Make
            else
            {
                // The FENLEVEL flag comes from the row's GroupId through IsLetterToFENLEVEL. If a
                // PDF was made but its signature check failed, the method only shows an alert and
                // still returns true. It returns false only when no PDF was made.
                var lres = await MakePdfLetter(ms, letter.LetterId, showBackground, farsiNumbers, showWithWord, isPreview, sign, showCopyOfLetter, IsLetterToFENLEVEL(letter.GroupId));
                if (lres.Pdf)
                {
                    if (!lres.Sign)
                    {
                        Classes.Alert.Show("امضا نا معتبر است یا تاریخ انقضای آن گذشته است", null, this);
                    }
                }
                else
                {
                    return false;
                }
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Which group counts as FENLEVEL depends on the company: group 1 when CompanyId is 1,
        /// group 25 for any other company. For example, a letter in group 25 is FENLEVEL only when
        /// CompanyId is not 1, and a letter in group 1 only when it is.
        /// </summary>
        public static bool IsLetterToFENLEVEL(int groupId) => Classes.User.CompanyId == 1 ? groupId == 1 : groupId == 25;

        private async Task ShowLetter(Models.Letters_View letter, bool showBackground, bool farsiNumbers, bool showWithWord,
            bool isPreview, bool sign, bool showCopyOfLetter)
        {
            // The stream is created here, filled by GetLetter and then given to the Report viewer.
            // This method does not dispose it.
            var ms = new MemoryStream();
            if (await GetLetter(ms, letter, showBackground, farsiNumbers, showWithWord, isPreview, sign, showCopyOfLetter))
            {
                // The splash screen appears only after the PDF is ready. It shows loading steps
                // until the viewer raises CompletelyLoaded, which closes it.
                var splash = new Classes.SplashScreen(this);
                splash.Show("Letters", "Show Letter");
                splash.UpdateStatus("Loading ...");
                var report = new Report(ms, showBackground, letter.LetterNo, letter.LetterId, letter.IsSigned);
                report.WindowLoaded += () =>
                {
                    splash.UpdateStatus("Loading Document ...");
                };
                report.CompletelyLoaded += () =>
                {
                    splash.Close();
                };
                // The viewer's Updated event reloads the grid so row state changed from the viewer
                // is shown. The returned task is not awaited.
                report.Updated += () =>
                {
                    ViewModel.FillData(grid);
                };

                report.Show();
            }
        }

        /// <summary>
        /// Static, so callers without a page instance can use it. The caller supplies the
        /// WordOperator, the letter entity and callbacks for the waiting state and errors. The work
        /// runs inside Task.Run, so callbacks that touch UI must marshal back themselves. Returns
        /// (Pdf, Sign): Pdf is false only when an exception was thrown, and Sign is false when
        /// MakePdf reported that signing did not succeed.
        /// </summary>
        public static async Task<(bool Pdf, bool Sign)> MakePdfLetterStatic(Classes.Letters.WordOperator wordOperator, Models.SentLetters letter, Stream outStream, bool showBackground, bool farsiNumbers,
            bool showWithWord, bool IsPreview, bool sign, bool showCopyOfLetter, bool isFENLEVEL, Action showWaiting, Action hideWaiting, Action<string> showError)
        {
            var validSign = true;
            var pdfMade = true;
            // showWaiting runs on the calling thread before Task.Run starts. hideWaiting and
            // showError are called from the worker thread.
            showWaiting.Invoke();
            await Task.Run(() =>
            {
                try
                {
                    // A template titled "خام" means the letter body itself is the finished
                    // document. It is converted directly, with no template merge and no FENLEVEL
                    // background.
                    if (letter.CoverTemplate.Title == "خام")
                    {
                        var rough = letter.tFiles.BiranyFile;
                        // Arguments: showWithWord true, preview false, FENLEVEL false and sign
                        // true, whatever the caller asked for. Only showBackground is taken from
                        // the caller. The rough bytes are passed to ConvertToPdf as roughData.
                        validSign = MakePdf(outStream, wordOperator, true, false, showBackground, false, true, rough);
                    }
                    else
                    {
                        // The cover template bytes are copied into a writable stream and rewound,
                        // so MakeDocument reads the template from its first byte.
                        var template = letter.CoverTemplate.tFiles.BiranyFile;
                        using (Stream dd = new MemoryStream())
                        {
                            dd.Write(template, 0, template.Length);
                            dd.Seek(0, SeekOrigin.Begin);

                            // Field values merged into the template. Subject2 replaces Subject
                            // when it is not empty. A null recipient name becomes an empty string.
                            // The recipient title is the job title and the group description
                            // joined by a space. Signature and stamp sizes come from their stored
                            // width and height.
                            var wordFile = new Models.Letters.WordFile
                            {
                                Attachment = letter.Attachment,
                                Date = letter.Date,
                                letterId = letter.ShownId,
                                RecepiantName = letter.Recepiants.FullName ?? "",
                                RecepiantTitle = letter.Recepiants.JobTitle + " " + letter.Recepiants.Groups.Description,
                                Sign = letter.Signers.SignImage,
                                SignerTitle = letter.Signers.JobTitle,
                                SingerName = letter.Signers.FullName,
                                Stamp = letter.Stamps.Image,
                                Subject = string.IsNullOrEmpty(letter.Subject2) ? letter.Subject : letter.Subject2,
                                SignSVG = letter.Signers.SVG,
                                StampSVG = letter.Stamps.SVG,
                                SignSize = new System.Windows.Size(letter.Signers.SignWidth, letter.Signers.SignHeight),
                                StampSize = new System.Windows.Size(letter.Stamps.StampWidth, letter.Stamps.StampHeight)
                            };

                            // Each entry of Signers1 adds one more signature (SVG and size)
                            // besides the main signer's, in the collection's order.
                            foreach (var sign1 in letter.Signers1)
                            {
                                wordFile.OtherSigns.Add(new Models.Letters.WordFileSign
                                {
                                    SVG = sign1.SVG,
                                    Size = new System.Windows.Size(sign1.SignWidth, sign1.SignHeight)
                                });
                            }

                            // The body comes from the letter's own tFiles when TextId has a value,
                            // otherwise from the file of its TextTemplate.
                            var textBytes = letter.TextId.HasValue ? letter.tFiles.BiranyFile : letter.TextTemplate.tFiles.BiranyFile;
                            wordOperator.MakeDocument(dd, textBytes, wordFile, showBackground, farsiNumbers, letter.MergeList, showWithWord, showCopyOfLetter,
                                                                                          letter.Copy, true, IsPreview);
                            // Unlike the rough path, every flag from the caller is passed on here,
                            // including preview, FENLEVEL and sign.
                            validSign = MakePdf(outStream, wordOperator, showWithWord, IsPreview, showBackground, isFENLEVEL, sign);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes to showError, and Pdf is reported false so callers
                    // stop. No partial output is removed from outStream.
                    showError.Invoke(ex.Message);
                    hideWaiting.Invoke();
                    pdfMade = false;
                }
                finally
                {
                    hideWaiting.Invoke();
                }
            });
            return (pdfMade, validSign);
        }

        /// <summary>
        /// Instance wrapper around MakePdfLetterStatic. It loads the SentLetters entity by id from
        /// the shared context and creates a WordOperator for this one call. It also supplies
        /// callbacks tied to ViewModel.Waiting and Alert. If the query fails, the method alerts,
        /// clears Waiting and returns (false, false).
        /// </summary>
        private async Task<(bool Pdf, bool Sign)> MakePdfLetter(Stream outStream, int letterId, bool showBackground, bool farsiNumbers, bool showWithWord,
                                           bool IsPreview, bool sign, bool showCopyOfLetter, bool isFENLEVEL)
        {
            Models.SentLetters letter;
            try
            {
                ViewModel.Waiting = true;
                letter = await ViewModel.DataBase.SentLetters.Where(x => x.LetterId == letterId).FirstOrDefaultAsync();
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
                ViewModel.Waiting = false;
                return (false, false);
            }


            // The await is inside the using block, so the WordOperator is disposed only after the
            // PDF is complete.
            using (Classes.Letters.WordOperator wordOperator = new Classes.Letters.WordOperator())
            {
                return await MakePdfLetterStatic(wordOperator, letter, outStream, showBackground, farsiNumbers, showWithWord, IsPreview,
                    sign, showCopyOfLetter, isFENLEVEL, () =>
                    {
                        ViewModel.Waiting = true;
                    }, () =>
                    {
                        // The hide and error callbacks go through Dispatcher.Invoke because
                        // MakePdfLetterStatic calls them from inside Task.Run, off the UI thread.
                        // The show callback runs on the calling thread, so it needs no dispatch.
                        Dispatcher.Invoke(() =>
                        {
                            ViewModel.Waiting = false;
                        });
                    }, (m) =>
                    {
                        Dispatcher.Invoke(() =>
                        {
                            Classes.Alert.Show(m, "مشاهده نامه", this);
                        });

                    });
            }
        }

        /// <summary>
        /// Turns the WordOperator's current document, or roughData when it is given, into the
        /// finished PDF in outStream. The steps run in this order: convert, optionally overlay the
        /// preview resource, then either overlay the company background and optionally sign, or
        /// sign the bare PDF. Returns false only when sign is true and Encrypt does not report
        /// Success. With sign false it always returns true.
        /// </summary>
        private static bool MakePdf(Stream outStream, Classes.Letters.WordOperator wordOperator,
            bool showWithWord = true, bool IsPreview = true, bool showBackground = true, bool isFENLEVEL = false, bool sign = true, byte[] roughData = null)
        {
            var validSign = true;
            var inMemoryStream = new MemoryStream();
            wordOperator.ConvertToPdf(inMemoryStream, showWithWord, roughData);
            // Writing into a MemoryStream advances its position, so the stream is rewound before
            // AppendBackground reads it.
            inMemoryStream.Seek(0, SeekOrigin.Begin);
            // With the preview overlay, the merged output replaces inMemoryStream. The old stream
            // is disposed and a new one gets a copy, so the background and signing steps below
            // work on the preview-marked PDF.
            if (IsPreview)
            {
                using (Stream stream = new MemoryStream())
                {
                    stream.Write(Properties.Resources.Preview, 0, Properties.Resources.Preview.Length);
                    stream.Seek(0, SeekOrigin.Begin);
                    using (var outStream1 = Classes.Letters.PdfOperator.AppendBackground(stream, inMemoryStream))
                    {
                        inMemoryStream.Close();
                        inMemoryStream.Dispose();
                        inMemoryStream = new MemoryStream();
                        outStream1.Seek(0, SeekOrigin.Begin);
                        outStream1.CopyTo(inMemoryStream);
                        inMemoryStream.Seek(0, SeekOrigin.Begin);
                    }
                }
            }

            if (showBackground)
            {
                using (Stream stream = new MemoryStream())
                {
                    // GetBackgroundFile is called twice, once for the bytes and once for the
                    // length. Both calls make the same choice for the same isFENLEVEL.
                    stream.Write(GetBackgroundFile(isFENLEVEL), 0, GetBackgroundFile(isFENLEVEL).Length);
                    stream.Seek(0, SeekOrigin.Begin);
                    using (var outStream1 = Classes.Letters.PdfOperator.AppendBackground(stream, inMemoryStream))
                    {
                        outStream1.Seek(0, SeekOrigin.Begin);
                        // Signing runs on the background-merged stream. The stream is rewound
                        // afterwards so CopyTo sends the whole document to outStream.
                        if (sign)
                        {
                            validSign = Classes.Letters.PdfOperator.Encrypt(outStream1) == OMEGA.PdfSigner.SignResult.Success;
                            outStream1.Seek(0, SeekOrigin.Begin);
                        }
                        outStream1.CopyTo(outStream);
                    }
                }
            }
            else
            {
                // Without a background, the converted PDF (preview-marked or not) is signed as it
                // is and copied out from its start.
                inMemoryStream.Seek(0, SeekOrigin.Begin);
                if (sign)
                {
                    validSign = Classes.Letters.PdfOperator.Encrypt(inMemoryStream) == OMEGA.PdfSigner.SignResult.Success;
                    inMemoryStream.Seek(0, SeekOrigin.Begin);
                }
                inMemoryStream.CopyTo(outStream);
            }
            inMemoryStream.Close();
            inMemoryStream.Dispose();
            return validSign;
        }

        private async void btnShow_Click(object sender, RoutedEventArgs e)
        {
            // Unsigned rows are shown as a preview rebuilt from the database. Signed rows pass
            // isPreview false, so GetLetter downloads their stored file.
            var row = (sender as Button).CommandParameter as Models.Letters_View;
            await ShowLetterDialog(row, !row.IsSigned);
        }

        /// <summary>
        /// Asks for the display options first. AllowPrintOnSarbarg and HasCopy set which choices
        /// the dialog offers, and HasCopy.Value throws if HasCopy is null. If the dialog returns
        /// false or null, nothing is shown.
        /// </summary>
        private async Task ShowLetterDialog(Models.Letters_View lettersView, bool isPreview)
        {
            var dialog = new ShowLetter(lettersView.AllowPrintOnSarbarg, lettersView.HasCopy.Value);
            if (dialog.ShowDialog() ?? false)
            {
                var viewModel = dialog.ViewModel;
                await ShowLetter(lettersView, viewModel.ShowBackground, viewModel.PersianNumbers, viewModel.UseMSWord, isPreview, viewModel.Sign, viewModel.ShowCopyOfLetter);
            }
        }

        /// <summary>
        /// Creates a new unsigned letter from an existing one. If the row has attachments and the
        /// user agrees, each attachment file is downloaded and uploaded again under a new name, so
        /// the copy has its own files. The source is then read untracked, reset, run through
        /// ApplyMailMerges, added to the shared context and opened in the add window. Cancelling
        /// that window undoes the addition.
        /// </summary>
        private async void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            var row = (sender as Button).CommandParameter as Models.Letters_View;
            var id = row.LetterId;

            // The row's attachment count is only the initial capacity. The list stays empty unless
            // the user chooses to copy the attachments.
            var files = new List<UploadDownloadArg>(row.Attachments);
            List<Models.tAttachment> attaches = null;
            var success = true;
            try
            {
                ViewModel.Waiting = true;
                if (row.Attachments > 0 && ModernDialog.ShowMessage("نامه دارای پیوست است. آیا می\u200cخواهید پیوست\u200cها را هم کپی کنید؟", "کپی نامه", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    attaches = await ViewModel.DataBase.tAttachment.Where(x => x.fkLetterId == id).ToListAsync();
                    foreach (var item in attaches)
                    {
                        files.Add(new UploadDownloadArg(new MemoryStream(), item.FileName));
                    }
                    // All attachment files are downloaded into their own memory streams in one
                    // call. A failure shows the error and sets success false, so no clone is made.
                    var result1 = await fileUploader.StartDownload(files);
                    if (!result1.success)
                    {
                        Classes.Alert.Show(result1.error, null, this);
                        success = false;
                    }
                    else
                    {
                        foreach (var file in files)
                        {
                            // Each file keeps its extension and gets a new GUID name. For example,
                            // "scan.jpg" becomes "<guid>.jpg". Position is reset to 0 so the
                            // upload reads each stream from its start.
                            file.FileName = $"{Guid.NewGuid()}{Path.GetExtension(file.FileName)}";
                            file.Stream.Position = 0;
                        }
                        var result2 = await fileUploader.StartUpload(files);
                        if (!result2.success)
                        {
                            Classes.Alert.Show(result2.error, null, this);
                            success = false;
                        }
                        // The streams are closed whether or not the upload succeeded. Only their
                        // new names are used after this.
                        files.ForEach(x =>
                        {
                            x.Stream.Close();
                            x.Stream.Dispose();
                        });
                    }
                }

                if (success)
                {
                    // AsNoTracking returns a detached graph with MergeList and tFiles loaded. Add
                    // later marks the whole graph as new rows instead of updating the source.
                    // SingleAsync throws if the id no longer exists, which lands in the catch.
                    var clone = await ViewModel.DataBase.SentLetters.AsNoTracking().Include(x => x.MergeList).Include(x => x.tFiles).SingleAsync(x => x.LetterId == id);
                    if (clone.TextId.HasValue)
                    {
                        // When the source has its own text, the copy gets a new tFiles entity
                        // holding the same bytes, so the two letters do not share one text row.
                        // TextId 0 leaves the key to the new row.
                        clone.TextId = 0;
                        clone.tFiles = new Models.tFiles() { BiranyFile = clone.tFiles.BiranyFile };
                    }
                    if (files.Count > 0)
                    {
                        // attaches[i] and files[i] line up because files was filled in the same
                        // order as attaches. Description and IsInternal come from the source
                        // attachment, and FileName is the newly uploaded name.
                        clone.tAttachment = new List<Models.tAttachment>(files.Count);
                        for (int i = 0; i < files.Count; i++)
                        {
                            clone.tAttachment.Add(new Models.tAttachment
                            {
                                Description = attaches[i].Description,
                                FileName = files[i].FileName,
                                IsInternal = attaches[i].IsInternal
                            });
                        }
                    }
                    // Resetting ShownId, IsSigned and Date makes the copy an unsigned letter dated
                    // now rather than a duplicate of the signed state.
                    clone.ShownId = 0;
                    clone.IsSigned = false;
                    clone.Date = DateTime.Now;
                    await AddSendLetter.ApplyMailMerges(clone, ViewModel.DataBase);
                    ViewModel.DataBase.SentLetters.Add(clone);

                    ShowAddLetter(ViewModel.DataBase, async (letter, showLetter) =>
                    {
                        if(await ViewModel.FillData(grid))
                        {
                            var row = ViewModel.Letters.First(x => x.LetterId == letter.LetterId);
                            if (showLetter)
                            {
                                await ShowLetterDialog(row, true);
                            }
                        }
                    }, clone);
                }
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Copies the Word bytes into a stream, opens it with OpenXML and returns its HTML text.
        /// BtnSendEmail_Click uses this text as the starting body of the email.
        /// </summary>
        private string WordToHtml(byte[] word)
        {
            using (var ms = new MemoryStream())
            {
                ms.Write(word, 0, word.Length);
                ms.Seek(0, SeekOrigin.Begin);
                var openXml = new Classes.Letters.OpenXML();
                openXml.Open(ms, null);
                return openXml.ToHtml().ToString();
            }
        }

        /// <summary>
        /// Only signed letters may be emailed, because the PDF is taken from stored files
        /// (GetLetter with isPreview false). The cover template must have both header and footer
        /// images. The flow is: choose display options, convert the letter text to HTML, let the
        /// user edit the mail in SendEmail, download the chosen PDF, add it as the first attachment
        /// and send. A report row is then logged with uploaded copies of the sent attachments.
        /// </summary>
        private async void BtnSendEmail_Click(object sender, RoutedEventArgs e)
        {
            var row = (sender as Button).CommandParameter as Models.Letters_View;
            if (!row.IsSigned)
            {
                Classes.Alert.Show("امکان ارسال ایمیل نامه امضا نشده وجود ندارد", "ارسال ایمیل", this);
                return;
            }
            ViewModel.Waiting = true;
            ViewModels.Letters.SendEmailViewModel viewModel = null;
            try
            {
                var number = row.LetterNo;
                var letter = await ViewModel.DataBase.SentLetters.Include(x => x.tAttachment).FirstOrDefaultAsync(x => x.LetterId == row.LetterId);
                // Only the template id and the two image columns are fetched. FirstAsync throws if
                // the letter's fkTemplete matches no template.
                var template = await ViewModel.DataBase.CoverTemplate.Select(x =>
                new
                {
                    x.HeaderImage,
                    x.FooterImage,
                    x.TemplateId
                }).FirstAsync(x => x.TemplateId == letter.fkTemplete);
                if (string.IsNullOrEmpty(template.HeaderImage) || string.IsNullOrEmpty(template.FooterImage))
                {
                    Classes.Alert.Show("تصاویر سربرگ نامه خالی است", "ارسال ایمیل", this);
                    ViewModel.Waiting = false;
                    return;
                }
                string gEmail = string.Empty, pEmail = string.Empty, gDesc = string.Empty, jopTitle = string.Empty;
                // The recipient fields are read inside Task.Run and copied into locals. They are
                // used later for the addresses passed to SendEmail and for the recipient title in
                // the mail.
                await Task.Run(() =>
                {
                    jopTitle = letter.Recepiants.JobTitle;
                    gDesc = letter.Recepiants.Groups.Description;
                    gEmail = letter.Recepiants.Groups.Email;
                    pEmail = letter.Recepiants.Email;
                });


                var showLetter = new ShowLetter(row.AllowPrintOnSarbarg, row.HasCopy.Value);
                if (showLetter.ShowDialog() ?? false)
                {
                    var html = string.Empty;
                    try
                    {
                        // If the HTML conversion throws, an alert shows and the method returns.
                        // finally still clears Waiting.
                        html = WordToHtml(letter.tFiles.BiranyFile);
                    }
                    catch (Exception ex)
                    {
                        Classes.Alert.Show(ex.Message, "", this);
                        return;
                    }

                    var sendEmail = new SendEmail(gEmail, pEmail, html, letter.Subject, letter.tAttachment);
                    if (sendEmail.ShowDialog() ?? false)
                    {
                        using (var ms = new MemoryStream())
                        {
                            // The PDF variant matches the options chosen in the first dialog. If
                            // the download fails, GetLetter has already alerted, and nothing is
                            // sent.
                            if (await GetLetter(ms, row, showLetter.ViewModel.ShowBackground, showLetter.ViewModel.PersianNumbers, showLetter.ViewModel.UseMSWord, false, showLetter.ViewModel.Sign, showLetter.ViewModel.ShowCopyOfLetter))
                            {
                                ViewModel.Waiting = true;
                                viewModel = sendEmail.ViewModel;
                                var emails = new List<string> { viewModel.Email };
                                // The letter PDF is placed first among the attachments. Its
                                // display name is the letter number and its stored name is a GUID,
                                // so report uploads do not collide.
                                viewModel.Attachments.Insert(0, new Classes.Letters.Mail.Attachmets
                                {
                                    File = ms,
                                    Name = $"{number}.pdf",
                                    FileName = $"{Guid.NewGuid()}.pdf",
                                    Description = "نامه",
                                });
                                var result = await Classes.Letters.Mail.Email.Send(emails.ToArray(), new Classes.Letters.Mail.Arguments
                                {
                                    EmailSubject = viewModel.Subject,
                                    FooterImageUrl = template.FooterImage,
                                    HeaderImageUrl = template.HeaderImage,
                                    LetterSubject = letter.Subject,
                                    RecieverName = letter.Recepiants.FullName,
                                    RecieverTitle = jopTitle + " " + gDesc,
                                    Attachmets = viewModel.Attachments.ToArray(),
                                    Text = viewModel.MailText,
                                    SignerName = letter.Signers.FullName,
                                    SignerPostion = letter.Signers.JobTitle
                                });
                                // On success, a tReport row is built with the current user, the
                                // time and a text naming the address, and each sent attachment is
                                // recorded on it.
                                if (result.Success)
                                {
                                    var report = new Models.tReport
                                    {
                                        fkLetterId = letter.LetterId,
                                        fkUserId = Classes.User.CurrentUser.pkId,
                                        Date = DateTime.Now,
                                        Text = "به ایمیل " + viewModel.Email + " ارسال شد"
                                    };
                                    var attaches = report.tReportAttachment as HashSet<Models.tReportAttachment>;
                                    var attachments = new List<UploadDownloadArg>();
                                    foreach (var item in viewModel.Attachments)
                                    {
                                        attachments.Add(new UploadDownloadArg { Stream = item.File, FileName = item.FileName });
                                        attaches.Add(new Models.tReportAttachment { Description = item.Description, FileName = item.FileName });
                                    }
                                    // The attachment files are uploaded under their GUID names
                                    // before the report is added. The report is saved only if the
                                    // upload succeeded.
                                    var result1 = await fileUploader.StartUpload(attachments);
                                    var saveDb = false;
                                    if (result1.success)
                                    {
                                        ViewModel.DataBase.tReport.Add(report);
                                        if (await Classes.DatabaseOperator.SaveDatabase(ViewModel.DataBase))
                                        {
                                            saveDb = true;
                                        }
                                    }

                                    // The email has already gone out at this point. A failed
                                    // upload or save only changes the alert to say that the send
                                    // was not recorded in the letter's reports.
                                    if (saveDb)
                                    {
                                        Classes.Alert.Show("با موفقیت ارسال شد", "ارسال ایمیل", this);
                                    }
                                    else
                                    {
                                        Classes.Alert.Show("ایمیل با موفقیت ارسال شد اما در گزارشات نامه ثبت  نشد", "ارسال ایمیل", this);
                                    }
                                }
                                else
                                {
                                    Classes.Alert.Show(result.Message, "ارسال ایمیل", this);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                if (ex.InnerException != null)
                {
                    // The inner exception's message is appended below a separator line, because
                    // the outer message alone often lacks the cause.
                    message += Environment.NewLine + "----------------" + Environment.NewLine + ex.InnerException.Message;
                }
                Classes.Alert.Show(message, null, this);
            }
            finally
            {
                ViewModel.Waiting = false;
                // viewModel is assigned only after the PDF was obtained, so attachment streams are
                // closed only on paths that reached that point.
                if (viewModel != null)
                {
                    foreach (var item in viewModel.Attachments)
                    {
                        item.File.Close();
                        item.File.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Sends an SMS asking the row's signer to sign. The signer's UserId is matched against the
        /// already loaded Users.Local collection, not queried. The message arguments are the user's
        /// full name, the letter's ShownId in Persian digits and the company's short name. Single
        /// throws when that user is not loaded, and the catch reports it as a connection error.
        /// </summary>
        private async void BtnRequestSign_Click(object sender, RoutedEventArgs e)
        {
            var row = (sender as Button).CommandParameter as Models.Letters_View;

            try
            {

                ViewModel.Waiting = true;
                var signer = await ViewModel.DataBase.Signers.SingleAsync(x => x.SignerId == row.SignerId);
                var UserId = signer.UserId;
                var user = Classes.User.UserDatabase.Users.Local.Single(x => x.pkId == UserId);
                var arg = new Classes.SMSArgs
                {
                    MessageBodyId = Classes.MessageBodyIds.RequestSignOfLetter,
                    Args = new string[] { user.FullName, Classes.DatabaseOperator.ConvertNumbersToPersian(row.ShownId.ToString()), Classes.User.CurrentCompany.ShortName }
                };
                var result = await Classes.SMS.SendSMS(arg, user.Phone, Classes.DatabaseOperator.SMSKey);
                if (result.Success)
                {
                    Classes.Alert.Show("با موفقیت ارسال شد", "درخواست امضا", this);
                }
                else
                {
                    Classes.Alert.Show(result.Message, "درخواست امضا", this);
                }
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }


        /// <summary>
        /// Only the user linked to the letter's signer may remove the signature. Removing it clears
        /// IsSigned and all four stored file names. The next non-preview show, or the next signing,
        /// then makes and uploads the files again.
        /// </summary>
        private async void BtnRemoveSign_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف امضا مطمئن هستید؟", "حذف امضا", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                var row = (sender as Button).CommandParameter as Models.Letters_View;

                try
                {
                    ViewModel.Waiting = true;
                    var letter = await ViewModel.DataBase.SentLetters.SingleAsync(x => x.LetterId == row.LetterId);
                    if (letter.Signers.UserId != Classes.User.CurrentUser.pkId)
                    {
                        Classes.Alert.Show("فقط امضا کننده می تواند امضا را حذف کند", "حذف امضا", this);
                        // Returning inside the try still runs finally, so Waiting is cleared.
                        return;
                    }
                    letter.IsSigned = false;
                    letter.FileName = letter.FileNameWithCopy = letter.FileNameWithSarbarg = letter.FileNameWithSarbargAndCopy = null;
                    await Classes.DatabaseOperator.SaveDatabase(ViewModel.DataBase);
                    await ViewModel.FillData(grid);
                }
                catch
                {
                    Classes.DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            }
        }

        private async void RadToggleSwitchButton_Checked(object sender, RoutedEventArgs e)
        {
            // The toggle's change reloads the grid, so FillData can apply the new toggle state.
            await ViewModel.FillData(grid);
        }

        /// <summary>
        /// Makes up to four PDFs for a letter, uploads them and marks it signed. The plain PDF is
        /// always made. The Sarbarg variant is made only if AllowPrintOnSarbarg is set, the copy
        /// variant only if HasCopy is set, and the Sarbarg-with-copy variant only if both are set.
        /// For example, AllowPrintOnSarbarg true with HasCopy false makes and uploads two files,
        /// FileName and FileNameWithSarbarg. Each made PDF gets a fresh GUID name stored on the
        /// entity.
        /// </summary>
        private async Task<bool> UploadLetter(Models.Letters_View row)
        {
            ViewModel.Waiting = true;
            var letter = await ViewModel.DataBase.SentLetters.FirstOrDefaultAsync(x => x.LetterId == row.LetterId);
            var uploadList = new List<UploadDownloadArg>();
            var saveDb = true;
            using (var withoutBackMS = new MemoryStream())
            {
                using (var withBackMS = new MemoryStream())
                {
                    using (var withoutBackAndCopyMS = new MemoryStream())
                    {
                        using (var withBackAndCopyMS = new MemoryStream())
                        {
                            // Arguments in order: background false, Persian numbers false, Word
                            // true, preview false, sign true, copy false, plus FENLEVEL from the
                            // group.
                            var (withoutBack, sign) = await MakePdfLetter(withoutBackMS, letter.LetterId, false, false, true, false, true, false, IsLetterToFENLEVEL(row.GroupId));
                            if (withoutBack)
                            {
                                if (!sign)
                                {
                                    // An invalid or expired signature only triggers an alert. The
                                    // remaining variants are still made and uploaded.
                                    Classes.Alert.Show("امضا نامعتبر است یا تاریخ انقضای آن گذشته است", null, this);
                                }
                                letter.FileName = $"{Guid.NewGuid()}.pdf";
                                uploadList.Add(new UploadDownloadArg(withoutBackMS, letter.FileName));
                                if (row.AllowPrintOnSarbarg)
                                {
                                    withoutBack = (await MakePdfLetter(withBackMS, letter.LetterId, true, false, true, false, true, false, IsLetterToFENLEVEL(row.GroupId))).Pdf;
                                    if (withoutBack)
                                    {
                                        letter.FileNameWithSarbarg = $"{Guid.NewGuid()}.pdf";
                                        uploadList.Add(new UploadDownloadArg(withBackMS, letter.FileNameWithSarbarg));
                                    }
                                    else
                                    {
                                        saveDb = false;
                                    }
                                }
                                // The copy variants are tried only while saveDb is still true, so
                                // a failed Sarbarg variant skips them.
                                if (row.HasCopy.Value && saveDb)
                                {
                                    withoutBack = (await MakePdfLetter(withoutBackAndCopyMS, letter.LetterId, false, false, true, false, true, true, IsLetterToFENLEVEL(row.GroupId))).Pdf;
                                    if (withoutBack)
                                    {
                                        letter.FileNameWithCopy = $"{Guid.NewGuid()}.pdf";
                                        uploadList.Add(new UploadDownloadArg(withoutBackAndCopyMS, letter.FileNameWithCopy));
                                        if (row.AllowPrintOnSarbarg)
                                        {
                                            withoutBack = (await MakePdfLetter(withBackAndCopyMS, letter.LetterId, true, false, true, false, true, true, IsLetterToFENLEVEL(row.GroupId))).Pdf;
                                            if (withoutBack)
                                            {
                                                letter.FileNameWithSarbargAndCopy = $"{Guid.NewGuid()}.pdf";
                                                uploadList.Add(new UploadDownloadArg(withBackAndCopyMS, letter.FileNameWithSarbargAndCopy));
                                            }
                                            else
                                            {
                                                saveDb = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        saveDb = false;
                                    }
                                }

                                // Upload and save happen only if every requested variant was made.
                                // Otherwise all four names are cleared below, and nothing is
                                // uploaded.
                                if (saveDb)
                                {
                                    ViewModel.Waiting = false;
                                    // The made PDFs end where they were written; the upload reads
                                    // from the stream's position.
                                    uploadList.ForEach(x => x.Stream.Seek(0, SeekOrigin.Begin));
                                    var result = await fileUploader.StartUpload(uploadList);
                                    if (result.success)
                                    {
                                        ViewModel.Waiting = true;
                                        // IsSigned is set only after a successful upload, and is
                                        // saved together with the new file names.
                                        letter.IsSigned = true;
                                        await Classes.DatabaseOperator.SaveDatabase(ViewModel.DataBase);
                                        return true;
                                    }
                                    Classes.Alert.Show(result.error, " بارگزاری فایل‌ها", this);
                                }
                                else
                                {
                                    // Clearing the names keeps the entity from referring to files
                                    // that were never uploaded.
                                    letter.FileName = letter.FileNameWithSarbarg = letter.FileNameWithCopy = letter.FileNameWithSarbargAndCopy = null;
                                }
                            }
                        }
                    }
                }
            }
            ViewModel.Waiting = false;
            return false;
        }

        /// <summary>
        /// Static version of UploadLetter that needs no page instance. It receives the context, the
        /// uploader and the callbacks. One WordOperator is shared by all variants, and
        /// MakePdfLetterStatic is called directly. Alerts have no owner window. A failed load of
        /// the letter returns false after hiding the waiting state, without an alert.
        /// </summary>
        private static async Task<bool> UploadLetters(Models.LettersDatabaseEntities db, Models.Letters_View row, FileUploadAndDownload fileUploadAndDownload,
            Action showWaiting, Action hideWaiting, Action<string> showError)
        {
            showWaiting.Invoke();
            Models.SentLetters letter;

            try
            {
                letter = await db.SentLetters.FirstOrDefaultAsync(x => x.LetterId == row.LetterId);
            }
            catch
            {
                hideWaiting.Invoke();
                return false;
            }

            var uploadList = new List<UploadDownloadArg>();
            var saveDb = true;
            using (Classes.Letters.WordOperator wordOperator = new Classes.Letters.WordOperator())
            {
                using (var withoutBackMS = new MemoryStream())
                {
                    using (var withBackMS = new MemoryStream())
                    {
                        using (var withoutBackAndCopyMS = new MemoryStream())
                        {
                            using (var withBackAndCopyMS = new MemoryStream())
                            {
                                // Same argument order as in UploadLetter: no background, Latin
                                // digits, Word, not a preview, signed, no copy.
                                var (ok, valid) = await MakePdfLetterStatic(wordOperator, letter, withoutBackMS,
                                    false, false, true, false, true, false, IsLetterToFENLEVEL(row.GroupId), showWaiting, hideWaiting, showError);
                                // The short delay comes after this variant before the next one
                                // starts on the shared WordOperator.
                                await Task.Delay(DelayBetweenMakingLetters);
                                if (ok)
                                {
                                    if (!valid)
                                    {
                                        Classes.Alert.Show("امضا نامعتبر است یا تاریخ انقضای آن گذشته است", null);
                                    }
                                    letter.FileName = $"{Guid.NewGuid()}.pdf";
                                    uploadList.Add(new UploadDownloadArg(withoutBackMS, letter.FileName));
                                    if (row.AllowPrintOnSarbarg)
                                    {
                                        (ok, _) = await MakePdfLetterStatic(wordOperator, letter, withBackMS, true, false, true, false, true, false, IsLetterToFENLEVEL(row.GroupId),
                                            showWaiting, hideWaiting, showError);
                                        await Task.Delay(DelayBetweenMakingLetters);
                                        if (ok)
                                        {
                                            letter.FileNameWithSarbarg = $"{Guid.NewGuid()}.pdf";
                                            uploadList.Add(new UploadDownloadArg(withBackMS, letter.FileNameWithSarbarg));
                                        }
                                        else
                                        {
                                            saveDb = false;
                                        }
                                    }
                                    // As in UploadLetter, the copy variants are made only when
                                    // HasCopy is true and nothing has failed so far.
                                    if (row.HasCopy.Value && saveDb)
                                    {
                                        (ok, _) = await MakePdfLetterStatic(wordOperator, letter, withoutBackAndCopyMS, false, false, true, false, true, true, IsLetterToFENLEVEL(row.GroupId),
                                            showWaiting, hideWaiting, showError);
                                        await Task.Delay(DelayBetweenMakingLetters);
                                        if (ok)
                                        {
                                            letter.FileNameWithCopy = $"{Guid.NewGuid()}.pdf";
                                            uploadList.Add(new UploadDownloadArg(withoutBackAndCopyMS, letter.FileNameWithCopy));
                                            if (row.AllowPrintOnSarbarg)
                                            {
                                                (ok, _) = await MakePdfLetterStatic(wordOperator, letter, withBackAndCopyMS, true, false, true, false, true, true, IsLetterToFENLEVEL(row.GroupId),
                                                    showWaiting, hideWaiting, showError);
                                                if (ok)
                                                {
                                                    letter.FileNameWithSarbargAndCopy = $"{Guid.NewGuid()}.pdf";
                                                    uploadList.Add(new UploadDownloadArg(withBackAndCopyMS, letter.FileNameWithSarbargAndCopy));
                                                }
                                                else
                                                {
                                                    saveDb = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            saveDb = false;
                                        }
                                    }

                                    if (saveDb)
                                    {
                                        // The waiting state is hidden during the upload and shown
                                        // again while the signed flag is saved.
                                        hideWaiting.Invoke();
                                        uploadList.ForEach(x => x.Stream.Seek(0, SeekOrigin.Begin));
                                        var result = await fileUploadAndDownload.StartUpload(uploadList);
                                        if (result.success)
                                        {
                                            showWaiting.Invoke();
                                            letter.IsSigned = true;
                                            await Classes.DatabaseOperator.SaveDatabase(db);
                                            return true;
                                        }
                                        Classes.Alert.Show(result.error, " بارگزاری فایل‌ها");
                                    }
                                    else
                                    {
                                        letter.FileName = letter.FileNameWithSarbarg = letter.FileNameWithCopy = letter.FileNameWithSarbargAndCopy = null;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            hideWaiting.Invoke();
            return false;
        }

        /// <summary>
        /// Public entry point for signing. It first sends an OTP SMS to the current user's phone.
        /// If that fails or throws, an alert is shown, but the SignCode dialog still opens. Only
        /// when the dialog returns true are the PDFs made and uploaded through UploadLetters. On
        /// success, a success alert appears and afterSign runs.
        /// </summary>
        public static async Task SignLetter(ContentControl owner, Models.LettersDatabaseEntities db, Models.Letters_View row,
            FileUploadAndDownload fileUploadAndDownload, Action showWaiting, Action hideWaiting, Action<string> showError, Action afterSign)
        {
            try
            {
                showWaiting.Invoke();
                Classes.SMSResult result = null;
                try
                {
                    result = await Classes.SMS.SendOTP(Classes.User.CurrentUser.Phone);
                    if (!result.Success)
                    {
                        Classes.Alert.Show(result.Message + Environment.NewLine + "امضا فقط از طریق گوگل امکان‌پذیر است", "ارسال کد امضا", owner);
                    }
                }
                catch (Exception ex)
                {
                    Classes.Alert.Show(ex.Message + Environment.NewLine + "امضا فقط از طریق گوگل امکان‌پذیر است", "ارسال کد امضا", owner);
                }
                // result is still null here when SendOTP threw, and the dialog receives it as it
                // is.
                var signCode = new SignCode(Classes.User.CurrentUser.Phone, result);
                if (signCode.ShowDialog() ?? false)
                {

                    if (await UploadLetters(db, row, fileUploadAndDownload, showWaiting, hideWaiting, showError))
                    {
                        Classes.Alert.Show("با موفقیت امضا شد", "ارسال کد امضا", owner);
                        afterSign?.Invoke();
                    }
                }
            }
            catch (Exception ex)
            {
                Classes.Alert.Show(ex.Message, "ارسال کد امضا", owner);
            }
            finally
            {
                // hideWaiting runs on every path, including a cancelled dialog and a failed
                // upload.
                hideWaiting.Invoke();
            }
        }

        private async void BtnSign_Click(object sender, RoutedEventArgs e)
        {
            var row = (sender as Button).CommandParameter as Models.Letters_View;
            // The hide and error callbacks use Dispatcher.Invoke because MakePdfLetterStatic calls
            // them from a worker thread. The afterSign callback reloads the grid so the row shows
            // as signed.
            await SignLetter(this, ViewModel.DataBase, row, fileUploader, () =>
            {
                ViewModel.Waiting = true;

            }, () =>
            {
                Dispatcher.Invoke(() =>
                {
                    ViewModel.Waiting = false;
                });
            }, (m) =>
                Dispatcher.Invoke(() =>
                {
                    Classes.Alert.Show(m, "مشاهده نامه", this);
                }), async () =>
                {
                    await ViewModel.FillData(grid);
                });
        }

        private void BtnPrintLetterCover_Click(object sender, RoutedEventArgs e)
        {
            var letterCover = new Reports.LetterReports.LetterCover();
            // The button's CommandParameter is passed unchanged as the report's LetterId
            // parameter.
            letterCover.ReportParameters["LetterId"].Value = (sender as Button).CommandParameter;
            var viewer = new Database.Report(letterCover, true, Database.LabelTypes.Address, 1);
            viewer.Show();
        }

        /// <summary>
        /// Saves the letter's raw text bytes to a .docx file the user picks. Here CommandParameter
        /// must be a boxed int letter id, not a row, or the cast throws. A null or empty text stops
        /// with an alert before the save dialog opens.
        /// </summary>
        private async void BtnDownloadText_Click(object sender, RoutedEventArgs e)
        {
            byte[] file = null;
            var id = (int)(sender as Button).CommandParameter;
            ViewModel.Waiting = true;
            try
            {
                // Only the text bytes are selected. FirstOrDefaultAsync gives null when the id
                // matches no letter, which the next check treats as an empty text.
                file = await ViewModel.DataBase.SentLetters.Where(x => x.LetterId == id).Select(x => x.tFiles.BiranyFile).FirstOrDefaultAsync();
                if (file == null || file.Length == 0)
                {
                    Classes.Alert.Show("نامه فاقد متن است", "دانلود متن", this);
                    ViewModel.Waiting = false;
                    return;
                }
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
                ViewModel.Waiting = false;
                return;
            }
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                Title = "ذخیره متن نامه",
                Filter = "Microsoft Word files (*.docx)|*.docx",
                FileName = ""
            };
            if (sfd.ShowDialog() ?? false)
            {
                try
                {
                    using (var stream = sfd.OpenFile())
                    {
                        await stream.WriteAsync(file, 0, file.Length);
                    }
                    Classes.Alert.Show("با موفقیت ذخیره شد", "ذخیره متن", this);
                }
                catch (IOException ex)
                {
                    Classes.Alert.Show($"فایل قبلا باز شده است{Environment.NewLine}{ex.Message}", "ذخیره متن", this);
                }
                catch
                {
                    Classes.DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            }
            // This also covers the case where the save dialog was cancelled, where the inner
            // finally never runs.
            ViewModel.Waiting = false;
        }

        private void BtnDigitalSign_Click(object sender, RoutedEventArgs e)
        {
            // The digital-sign window is modal and its result is not used.
            var dlg = new DigitalSign();
            dlg.ShowDialog();
        }

        private void BtnExplains_Click(object sender, RoutedEventArgs e)
        {
            // Waiting is set before the window opens. It is cleared by LoadedCompletely or by
            // Closed, whichever fires first, so closing early does not leave the page waiting.
            ViewModel.Waiting = true;
            var row = (sender as Button).CommandParameter as Models.Letters_View;
            var explain = new LetterExplains(ViewModel.DataBase,row);
            explain.LoadedCompletely += () =>
            {
                ViewModel.Waiting = false;
            };
            explain.Closed += (s, ee) =>
            {
                ViewModel.Waiting = false;
            };
            explain.Show();
        }

        private async void BtnShowAttaches_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var row = (sender as Button).CommandParameter as Models.Letters_View;
                ViewModel.Waiting = true;
                var letter = await ViewModel.DataBase.SentLetters.Include(x => x.tAttachment).FirstOrDefaultAsync(x => x.LetterId == row.LetterId);
                // Opens the add window limited to the Attachments view. The close callback does
                // nothing, and a cancelled window still undoes pending context changes.
                ShowAddLetter(ViewModel.DataBase, (letter, showLetter) => {}, letter, ViewModels.Letters.AddSendLetterViews.Attachments);
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        private async void BtnTags_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var row = (sender as Button).CommandParameter as Models.Letters_View;
                ViewModel.Waiting = true;
                var letter = await ViewModel.DataBase.SentLetters.Include(x => x.Tags).FirstOrDefaultAsync(x => x.LetterId == row.LetterId);
                // Opens the add window limited to the Tags view. After a successful close the grid
                // is reloaded, so the changed tags show up and can be filtered.
                ShowAddLetter(ViewModel.DataBase, async (letter, showLetter) => await ViewModel.FillData(grid), letter, ViewModels.Letters.AddSendLetterViews.Tags);
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Removes every top-level FilterDescriptor on the Tags member. Descriptors are collected
        /// first and removed afterwards, because changing FilterDescriptors during the foreach
        /// would invalidate the enumeration. Descriptors of other types, or on other members, are
        /// left in place.
        /// </summary>
        private void RemoveFilterOnTags()
        {
            var removes = new List<FilterDescriptor>();
            foreach (var item in grid.FilterDescriptors)
            {
                if (item is FilterDescriptor descriptor)
                {
                    if (descriptor.Member == "Tags")
                    {
                        removes.Add(descriptor);
                    }
                }
            }
            grid.FilterDescriptors.RemoveRange(removes);
        }

        private void BtnSelectTag_Click(object sender, RoutedEventArgs e)
        {
            // Old tag filters are removed first, so repeated clicks do not stack duplicates. If no
            // tag is enabled, the grid ends up with no tag filter.
            RemoveFilterOnTags();
            // Each enabled tag adds its own Contains filter on Tags. For example, enabled tags A
            // and B add two descriptors, one with value A and one with value B.
            foreach (var tag in ViewModel.Tags.Where(x => x.IsEnabled).Select(x => x.Name))
            {
                var descriptor = new FilterDescriptor
                {
                    Member = "Tags",
                    Operator = FilterOperator.Contains,
                    Value = tag
                };
                grid.FilterDescriptors.Add(descriptor);
            }
        }

        private void BtnRemoveAllTags_Click(object sender, RoutedEventArgs e)
        {
            // Every tag is switched off before the filters are removed, so the tag list and the
            // grid's filters stay consistent.
            foreach (var item in ViewModel.Tags)
            {
                item.IsEnabled = false;
            }
            RemoveFilterOnTags();
        }

        private void BtnDefines_Click(object sender, RoutedEventArgs e)
        {
            // The definitions window is modal and its result is not used. The grid is not reloaded
            // afterwards.
            var defines = new Defines();
            defines.ShowDialog();
        }
    }
}
