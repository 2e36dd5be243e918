/*
 * Shows the explanation reports recorded against one letter as cards, each with author, date, text
 * and attachment entries, and lets the user add a report or open an attachment. The constructor
 * copies the letter header into the view model and keeps the caller's database context and letter
 * id, and the Loaded event then runs LoadData. LoadData reads the reports and the company's users,
 * and it loads each report's attachments into the context's local cache. The attachment button
 * later looks files up in that same cache, so it depends on LoadData having run. If loading fails,
 * a connection error is shown and the window closes.
 */
using DevExpress.Mvvm.UI.Interactivity;
using FirstFloor.ModernUI.Windows.Controls;
using OMEGA.HTML;
using Salary.Classes;
using Salary.ViewModels.Letters;
using User = Salary.Classes.User;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for LetterExplains.xaml
    /// </summary>
    public partial class LetterExplains : ModernWindow
    {
        HtmlExtension MyHtmlExtension;
        /// <summary>
        /// Context supplied by the caller and also handed to AddExplain; its
        /// tReportAttachment.Local cache is filled by LoadData and read by the attachment button.
        /// </summary>
        Models.LettersDatabaseEntities Database;
        System.Windows.Threading.DispatcherTimer Timer = new DispatcherTimer();
        int LetterId;

        public LetterExplains(Models.LettersDatabaseEntities database, Models.Letters_View letter)
        {
            InitializeComponent();

            ViewModel.Subject = letter.Subject;
            // Group title goes in parentheses, e.g. "Manager" and "Finance" give "Manager
            // (Finance)".
            ViewModel.RecepiantTitle = letter.RecepiantTitle + " (" + letter.GroupTitle + ")";
            ViewModel.LetterNo = letter.LetterNo;

            this.Database = database;
            this.LetterId = letter.LetterId;

            Loaded += LetterExplains_Loaded;
        }

        private async void LetterExplains_Loaded(object sender, RoutedEventArgs e)
        {
            await LoadData();
        }

        /// <summary>
        /// Raised only after a successful load, once Busy is cleared; never raised when loading
        /// fails.
        /// </summary>
        public event Action LoadedCompletely;
        async Task LoadData()
        {
            try
            {
                ViewModel.Busy = true;
                MyHtmlExtension = new HtmlExtension();
                var cards = new List<Card>();

                var explains = await Database.tReport.Where(x => x.fkLetterId == LetterId).ToListAsync();
                // Users come from a separate DatabaseEntities context limited to the current
                // company, fetched once so each report's author is matched in memory.
                var users = await new DatabaseEntities().Users.Where(x => x.Company == User.CompanyId).ToListAsync();

                foreach (var item in explains)
                {
                    // LoadAsync only fills the Local cache; the next line filters Local rather
                    // than querying again.
                    await Database.tReportAttachment.Where(x => x.fkReportId == item.Id).LoadAsync();
                    var attachments = Database.tReportAttachment.Local.Where(x => x.fkReportId == item.Id);
                    // Authors not found among the company's users get a fixed fallback text
                    // instead of a name.
                    var user = users.FirstOrDefault(x => x.pkId == item.fkUserId);

                    var c = new Card() { Date = item.Date, Text = item.Text, Person = user == null ? "نامشخص" : user.FullName };
                    foreach (var attach in attachments)
                        c.Attachments.Add(new Attachment() { Id = attach.Id, Title = attach.Description });

                    cards.Add(c);
                }

                // The whole list is replaced, so reloading after an addition does not duplicate
                // cards.
                ViewModel.Cards = cards;

                ViewModel.Busy = false;
                this.LoadedCompletely?.Invoke();
            }
            catch
            {
                DatabaseOperator.ConnectError();
                this.Close();
            }
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private async void BtnAddNew_Click(object sender, RoutedEventArgs e)
        {
            var w = new AddExplain(Database, LetterId);
            // ShowDialog returns a nullable bool; only true reloads, while cancel or close leaves
            // the cards as they are.
            if (w.ShowDialog().GetValueOrDefault())
                await LoadData();
        }

        private async void BtnAttachment_Click(object sender, RoutedEventArgs e)
        {
            // CommandParameter carries the attachment Id that LoadData put into Attachment.Id.
            int id = (int)(sender as Telerik.Windows.Controls.RadButton).CommandParameter;

            // Only attachments already in the Local cache can be found here.
            var file = Database.tReportAttachment.Local.FirstOrDefault(x => x.Id == id);
            // Gives the temp name the attachment's extension so the shell picks the matching
            // viewer, e.g. "tmp1A2.tmp" with "report.pdf" becomes "tmp1A2.pdf".
            var tempFileName = Path.ChangeExtension(Path.GetTempFileName(), Path.GetExtension(file.FileName));
            await Dispatcher.InvokeAsync(async () =>
            {
                try
                {
                    var show = true;
                    // The stream is disposed before Process.Start, so the download is flushed and
                    // the file closed before a viewer opens it.
                    using (Stream stream = File.Create(tempFileName))
                    {
                        var res = await fileUploader.StartDownload(new List<UploadDownloadArg>() { new UploadDownloadArg(stream, file.FileName) });
                        if (!res.success)
                            Classes.Alert.Show(res.error, "دانلود فایل", this);
                        show = res.success;
                    }
                    // Opens the file only when the download reported success; a failure has
                    // already been shown to the user.
                    if (show)
                        Process.Start(tempFileName);
                }
                catch (Exception ex)
                {
                    Classes.Alert.Show(ex.Message, "دانلود فایل", this);
                }
            });
        }
    }
}
