/*
 * Shows the company's cover templates in a grid, with load, save and delete, and with upload and
 * download of one Word file per row. Navigation hooks block entry when a letters permission check
 * fails, and they ask before leaving or reloading while the view model's context has unsaved
 * changes. An upload only attaches bytes to the template's tFiles entity in memory, so the bytes
 * reach the database on a later save. The view model's Waiting flag is set during upload and
 * download work and cleared before those handlers return normally.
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
    public partial class CoverTemplate : UserControl, IPageContent
    {
        public CoverTemplate()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
            // Entry is cancelled when the letters permission check with code 5 fails.
            if (!User.CheckPermissionOfShowingLetters(5, true))
            {
                e.Cancel = true;
                return;
            }
        }

        public async Task OnNavigatedTo()
        {
            // Grid filters are cleared before reloading so that an old filter does not hide
            // freshly loaded rows.
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // Leaving with pending changes needs confirmation. Answering No cancels navigation and
            // keeps the edits.
            if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {

        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Reloading replaces the data, so with pending changes the user confirms first. No
            // leaves everything as it is.
            if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            await ViewModel.FillData();
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // The grid's open edit is committed first. If CommitEdit returns false, nothing is
            // saved.
            if (grid.CommitEdit())
            {
                ViewModel.Waiting = true;
                await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
                ViewModel.Waiting = false;
            }
        }

        private async void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            string name = (sender as Button).Name;
            // The template for the row comes from the button's CommandParameter.
            global::Salary.Models.CoverTemplate template = (sender as Button).CommandParameter as global::Salary.Models.CoverTemplate;

            string fileName = "الگو";
            string filter = "Microsoft Word Files (*.docx)|*.docx";
            // A template counts as having a file when it has a non-zero FileId or an attached
            // tFiles entity. Replacing that file needs a Yes, and No clears Waiting before
            // returning.
            if (template.FileId != 0 || template.tFiles != null)
            {
                MessageBoxResult messageBoxResult = ModernDialog.ShowMessage($"فایل {fileName} موجود است؟ آیا می خواهید آن را جایگزین کنید؟", $"انتخاب {fileName}", MessageBoxButton.YesNo);
                if (messageBoxResult == MessageBoxResult.No)
                {
                    ViewModel.Waiting = false;
                    return;
                }
            }

            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = filter,
                Title = $"انتخاب {fileName}"
            };

            if (dlg.ShowDialog() == true)
            {
                // The file is read on a worker thread so the UI stays responsive while Waiting is
                // shown. Awaiting the task returns control here before Waiting is cleared.
                await Task.Run(() =>
                {
                    try
                    {
                        byte[] file;

                        using (Stream stream = dlg.OpenFile() as Stream)
                        {
                            using (BinaryReader binaryReader = new BinaryReader(stream))
                            {
                                // The whole file is read in one call. Length is cast to int, so
                                // the size must fit in an int.
                                file = binaryReader.ReadBytes((int)stream.Length);
                            }
                        }
                        // An existing tFiles entity gets its bytes overwritten in place. Otherwise
                        // a new entity is attached to the template.
                        if (template.tFiles != null)
                        {
                            template.tFiles.BiranyFile = file;
                        }
                        else
                        {
                            template.tFiles = new tFiles { BiranyFile = file };
                        }

                    }
                    catch (Exception ex)
                    {
                        // This alert is passed to the UI thread.
                        Dispatcher.Invoke(() => Alert.Show(ex.Message, $"انتخاب {fileName}", this));
                    }

                });
            }
            // Reached after a cancelled dialog, a successful read or a caught error, so Waiting is
            // cleared in each of those cases.
            ViewModel.Waiting = false;
        }

        private async void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            global::Salary.Models.CoverTemplate template = (sender as Button).CommandParameter as global::Salary.Models.CoverTemplate;
            ViewModel.Waiting = true;

            string fileName = "الگو";
            string filter = "Microsoft Word Files (*.docx)|*.docx";
            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = filter,
                Title = $"ذخیره {fileName}"
            };
            // With neither a FileId nor a tFiles entity there is nothing to write, so an alert is
            // shown before any dialog opens.
            if (template.FileId == 0 && template.tFiles == null)
            {
                Alert.Show($"فایلی یافت نشد", $"ذخیره {fileName}", this);
                ViewModel.Waiting = false;
                return;
            }
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    // The save dialog's OpenFile creates or truncates the chosen file, and the
                    // stored bytes are then written asynchronously.
                    using (Stream stream = dlg.OpenFile() as Stream)
                    {
                        await stream.WriteAsync(template.tFiles.BiranyFile, 0, template.tFiles.BiranyFile.Length);
                    }


                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, $"ذخیره {fileName}", this);
                }

            }
            ViewModel.Waiting = false;

        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // New grid rows start with the current company's id.
            global::Salary.Models.CoverTemplate newVoucher = new global::Salary.Models.CoverTemplate();
            newVoucher.Company = User.CompanyId;
            e.NewObject = newVoucher;
            var dataControl = e.OwnerGridViewItemsControl;
            // Focus moves to the first column and the keyboard input language switches to Persian,
            // ready for typing in the new row.
            dataControl.CurrentColumn = dataControl.Columns[0];
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }

        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از الگو مطمئن هستید؟", "حذف الگو", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var template = (sender as Button).CommandParameter as global::Salary.Models.CoverTemplate;
            // The delete is soft: the template is only flagged. The list is reloaded only when the
            // save succeeds.
            template.IsDeleted = true;
            
            if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
                await ViewModel.FillData();
        }
    }
}
