/*
 * Dialog that adds or edits a document record whose file lives on an FTP server under a
 * per-company folder. Both constructors share the caller's database context; only the one without
 * a document creates a new entity and switches to adding mode. On load an FTP client is created
 * and its events drive the button states, while InitAsync fills the combo boxes and picks the next
 * shown number. A file is named after the document's shown number, so upload and lookup both
 * depend on that number being set first. OK saves only once a file exists on the server for that
 * number, whether uploaded now or found in the listing.
 */
using FirstFloor.ModernUI.Windows.Controls;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity;
using Telerik.Windows.Controls;
using System.Threading.Tasks;

namespace Salary.Pages.Documents
{
    public partial class AddDocument
    {
        #region Fields
        /// <summary>
        /// Context supplied by the caller; in edit mode the document is an entity it already
        /// tracks, so saving it persists the edits.
        /// </summary>
        private DatabaseEntities db;
        private Classes.Ftp ftp;
        private bool IsAddingMode = false;
        /// <summary>
        /// Set by the FTP Complete event or by finding an existing file; gates whether OK may save.
        /// </summary>
        private bool fileUploaded = false;
        #endregion

        #region Properties
        public Salary.Documents Document { get; private set; }

        #endregion

        #region FTPPath
        /// <summary>
        /// Each company gets its own folder under the configured documents path, so lookups and
        /// uploads only see that company's files.
        /// </summary>
        private readonly string FTPPath = string.Format("{0}/{1}", Properties.Settings.Default.FTPDocumentsPath, Classes.User.CompanyId);
        #endregion

        public AddDocument(DatabaseEntities database)
        {
            InitializeComponent();

            // Only this constructor sets adding mode, which later makes OK add the document to the
            // context before saving.
            IsAddingMode = true;
            db = database;
            var newDoc = new Salary.Documents() { Date = DateTime.Now };
            ViewModel.Document = newDoc;
            Loaded += AddDocument_Loaded;
        }
        public AddDocument(DatabaseEntities database, Salary.Documents document)
        {
            InitializeComponent();
            db = database;
            ViewModel.Document = document;
            Loaded += AddDocument_Loaded;
        }

        private async void AddDocument_Loaded(object sender, RoutedEventArgs e)
        {
            ftp = new Classes.Ftp(Properties.Settings.Default.FTPDocumentsServer,
             Properties.Settings.Default.FTPDocumentsUserName, Properties.Settings.Default.FTPDocumentsPassword);

            // The error handler resets progress and re-enables the buttons that the upload
            // disabled, so the user can retry.
            ftp.Error += error =>
            {
                fileUploaded = false;
                ViewModel.Progress = 0;
                btnUpload.IsEnabled = true;
                btnOK.IsEnabled = true;
                btnCancel.IsEnabled = true;
                ViewModel.Waiting = false;
                Classes.Alert.Show(error, "Upload", this);
            };
            ftp.Complete += error =>
            {
                // Only the upload raises Complete here, so the file is on the server.
                fileUploaded = true;
                btnUpload.IsEnabled = true;
                btnOK.IsEnabled = true;
                btnCancel.IsEnabled = true;
                ViewModel.Waiting = false;
            };
            ftp.ProgressChanged += percent =>
            {
                ViewModel.Progress = percent;
            };

            await InitAsync();
        }
        #region Methods
        /// <summary>
        /// Next shown number is the company's highest existing shown number plus one, or 100000
        /// when the company has none; e.g. a highest value of 100041 gives 100042. The number is
        /// computed and assigned only while the document's shown number is 0, so an edited document
        /// keeps its number.
        /// </summary>
        private async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                int id = 100000;
                if (ViewModel.Document.ShownId == 0)
                {
                    if (await db.Documents.Where(x => x.DocumentsTypes.CompanyId == Classes.User.CompanyId).CountAsync() > 0)
                    {
                        int k = await db.Documents.Where(x => x.DocumentsTypes.CompanyId == Classes.User.CompanyId).Select(x => x.ShownId).MaxAsync();
                        id = k + 1;
                    }
                }

                cmbType.ItemsSource = await db.DocumentsTypes.Where(x => x.CompanyId == Classes.User.CompanyId).ToArrayAsync();

                var confLevel = Classes.User.GetDocumentPermissionLevel();
                // The confidentiality list only offers levels with an Id no higher than the user's
                // document permission level.
                cmbCofidentailityLevel.ItemsSource = await db.ConfidentialityLevel.Where(x => x.Id <= confLevel).ToListAsync();

                if (ViewModel.Document.ShownId == 0)
                {
                    txtShownNo.Text = id.ToString();
                    ViewModel.Document.ShownId = id;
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
        #endregion

        #region Events

        #region Buttons

        /// <summary>
        /// Holds the extension of a file uploaded in this dialog session; stays empty otherwise, so
        /// the stored extension is kept.
        /// </summary>
        private string extension = string.Empty;
        private async void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;

            // Covers a file that was uploaded earlier for this shown number: if it is found in the
            // listing, saving is allowed without a new upload.
            if (!fileUploaded)
            {
                if (await SearchFileInFTP() != null)
                {
                    fileUploaded = true;
                }
            }
            if (fileUploaded)
            {
                if (extension != string.Empty)
                {
                    ViewModel.Document.FileExtension = extension;
                }
                if (IsAddingMode)
                {
                    db.Documents.Add(ViewModel.Document);
                }
                // The dialog closes with a true result only when the save succeeds; on failure it
                // stays open for another try.
                if (await Classes.DatabaseOperator.SaveDatabase(db))
                {
                    DialogResult = true;
                    Close();
                }
            }
            else
            {
                Classes.Alert.Show("فایلی برای این سند بارگذاری نشده است", "افزودن سند",this);
            }
            ViewModel.Waiting = false;
        }
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        /// <summary>
        /// Returns the name in the listing whose name without its extension is the shown number,
        /// or null if there is none.
        /// </summary>
        private async Task<string> SearchFileInFTP()
        {
            string folderData = string.Empty;
            folderData = await ftp.GetDirectory(FTPPath);
            // Splits the listing on any newline form, drops empty lines and reduces entries to
            // file names; e.g. "100042.pdf" matches shown number 100042.
            return folderData.Split(new string[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries).Select(System.IO.Path.GetFileName)
                .FirstOrDefault(x => System.IO.Path.GetFileNameWithoutExtension(x) == ViewModel.Document.ShownId.ToString());
        }
        private async void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "PDF Files (*.PDF)|*.PDF|Image Files(*.BMP;*.JPG;*.PNG)|*.BMP;*.JPG;*.PNG|Compressed Files (*.RAR;*.ZIP)|*.RAR;*.ZIP|All files (*.*)|*.*";
            // Filter indexes are 1-based, so 4 preselects "All files".
            dlg.FilterIndex = 4; 
            dlg.FileName = string.Empty;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ViewModel.Waiting = true;

                // A file is only looked up when the shown number is non-zero. When one exists, the
                // user must confirm replacing it, and it is deleted before the new upload; if
                // deletion fails, the upload is abandoned.
                if (ViewModel.Document.ShownId != 0)
                {
                    var str = await SearchFileInFTP();

                    if (str != null)
                    {
                        if (ModernDialog.ShowMessage(@"فایلی برای این سند قبلاً بارگذاری شده است." +Environment.NewLine + 
                            "آیا مایل به روز رسانی آن هستید؟", "Upload", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            ViewModel.Waiting = false;
                            return;
                        }

                        if (!await ftp.DeleteFile(FTPPath, str))
                        {
                            Classes.Alert.Show("خطا در حذف فایل قبلی", "حذف فایل", this);
                            ViewModel.Waiting = false;

                            return;
                        }
                    }
                
                }
       
                ViewModel.Waiting = false;

                // The buttons stay disabled until the FTP Complete or Error handler re-enables
                // them, so OK can't save in the middle of an upload.
                btnUpload.IsEnabled = false;
                btnOK.IsEnabled = false;
                btnCancel.IsEnabled = false;

                await ftp.CreateDirectory(FTPPath);
                // Remote name is the shown number plus the local extension, e.g. 100042 and ".pdf"
                // give "100042.pdf", which is the name SearchFileInFTP looks for.
                await ftp.UploadFile( string.Format("{0}{1}", ViewModel.Document.ShownId, System.IO.Path.GetExtension(dlg.FileName)),
                dlg.FileName , FTPPath);

                extension = System.IO.Path.GetExtension(dlg.FileName);
            }
        }
        #endregion
        #endregion
    }
}
