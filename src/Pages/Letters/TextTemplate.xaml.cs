/*
 * Lists the company's text templates in a grid with load, save and delete, and lets each row
 * upload or download a Word file. Entry is gated by a letters permission check. Leaving or
 * reloading asks first when the view model's context has unsaved changes. Uploads and downloads
 * run synchronously on the UI thread. An upload only attaches bytes to the template's tFiles
 * entity, which are stored on the next save.
 */
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Microsoft.Win32;
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Letters;
using User = Salary.Classes.User;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Window = System.Windows.Window;

namespace Salary.Pages.Letters
{
    public partial class TextTemplate : UserControl, IPageContent
    {
        public TextTemplate()
        {
            InitializeComponent();
        }
        public void OnNavigatingTo(CancelEventArgs e)
        {
            // A failed letters permission check with code 1 cancels navigation into this page.
            if (!User.CheckPermissionOfShowingLetters(1, true))
            {
                e.Cancel = true;
                return;
            }
        }

        public async Task OnNavigatedTo()
        {
            // Filters are reset before the reload so that every freshly loaded template is
            // visible.
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // Unsaved changes prompt before leaving, and No cancels the navigation.
            if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {

        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Reloading drops pending edits, so the user confirms first when the context has
            // changes.
            if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            await ViewModel.FillData();
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved unless the grid's current edit commits, and Waiting covers only the
            // save itself.
            if (grid.CommitEdit())
            {
                ViewModel.Waiting = true;
                await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
                ViewModel.Waiting = false;
            }
        }

        private void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            global::Salary.Models.TextTemplate template = (sender as Button).CommandParameter as global::Salary.Models.TextTemplate;

            // A non-zero FileId or an attached tFiles entity means a file already exists, and
            // answering No leaves it unchanged.
            if (template.FileId != 0 || template.tFiles != null)
            {
                MessageBoxResult messageBoxResult = ModernDialog.ShowMessage("فایل الگو موجود است؟ آیا می خواهید آن را جایگزین کنید؟", "انتخاب الگو", MessageBoxButton.YesNo);
                if (messageBoxResult == MessageBoxResult.No)
                    return;
            }

            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = "Microsoft Word Files (*.docx)|*.docx",
                Title = "انتخاب الگو"
            };

            if (dlg.ShowDialog() == true)
            {
                try
                {
                    using (Stream stream = dlg.OpenFile() as Stream)
                    {
                        using (BinaryReader binaryReader = new BinaryReader(stream))
                        {
                            // The whole file is read at once. The int cast of Length limits the
                            // size to what fits in an int.
                            byte[] file = binaryReader.ReadBytes((int)stream.Length);
                            // A template without a tFiles entity gets a new one. Otherwise the
                            // existing entity's bytes are replaced.
                            if (template.tFiles == null)
                            {
                                template.tFiles = new tFiles { BiranyFile = file };
                            }
                            else
                            {
                                template.tFiles.BiranyFile = file;
                            }
                        };
                    };
                }
                catch (Exception ex)
                {
                    // Read errors are reported in an alert, and the template keeps its previous
                    // file data.
                    Alert.Show(ex.Message, "انتخاب الگو", this);
                }

            }
        }

        private void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            global::Salary.Models.TextTemplate template = (sender as Button).CommandParameter as global::Salary.Models.TextTemplate;

            // The save dialog opens only when the template is marked as having a file by FileId or
            // by an attached tFiles entity. Otherwise the click does nothing.
            if (template.FileId != 0 || template.tFiles != null)
            {
                SaveFileDialog dlg = new SaveFileDialog
                {
                    Filter = "Microsoft Word Files (*.docx)|*.docx",
                    Title = "ذخیره الگو"
                };
                if (dlg.ShowDialog() == true)
                {
                    try
                    {
                        // OpenFile on the save dialog creates or truncates the target file before
                        // the stored bytes are written in one call.
                        using (Stream stream = dlg.OpenFile() as Stream)
                        {
                            stream.Write(template.tFiles.BiranyFile, 0, template.tFiles.BiranyFile.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        Alert.Show(ex.Message, "ذخیره الگو", this);
                    }
                }
            }
        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // New rows are created for the current company.
            global::Salary.Models.TextTemplate newVoucher = new global::Salary.Models.TextTemplate();
            newVoucher.Company = User.CompanyId;
            e.NewObject = newVoucher;
            var dataControl = e.OwnerGridViewItemsControl;
            // The first column gets focus and the input language is set to Persian for entering
            // the new row.
            dataControl.CurrentColumn = dataControl.Columns[0];
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }
        
        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از الگو مطمئن هستید؟", "حذف الگو", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var template = (sender as Button).CommandParameter as global::Salary.Models.TextTemplate;
            // Deletion only sets IsDeleted, and the grid is refilled after a successful save.
            template.IsDeleted = true;
            
            if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
                await ViewModel.FillData();
        }
    }
}
