/*
 * Lists cheques in a grid bound to ViewModel and reloads it with FillData after every add, edit,
 * delete or status change. Entry to the page requires the AddCheque permission. Adding and editing
 * both go through ChequeDialog, which reloads the grid and can print the new cheques when the
 * dialog is accepted, and rolls back the context's pending changes when it is not. Deleting and
 * toggling the passed state run raw SQL against the Cheques table instead of going through tracked
 * entities, so each of them refreshes the grid afterwards. Printing builds PrintCheque reports
 * keyed by their ChequeId parameter.
 */
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using Salary.Reports;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Reporting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
	/// <summary>
	/// Interaction logic for Cheque.xaml
	/// </summary>
	public partial class Cheque : UserControl, IPageContent
	{
		public Cheque()
		{
			InitializeComponent();
		}

		public void OnNavigatingTo(CancelEventArgs e)
		{
            // Cancelling the navigation keeps users without the AddCheque permission off this
            // page.
            if (!User.GetPermission(Actions.AddCheque, true))
                e.Cancel = true;
        }

		public async System.Threading.Tasks.Task OnNavigatedTo()
		{
			// Filters left over from a previous visit are cleared before loading.
			DatabaseOperator.ClearAllFilters(grid);
			await ViewModel.FillData();
			// Adding false as the distinct value filters each column to false, so the page opens
			// listing only cheques that are neither passed nor under warranty.
			grid.Columns["IsPassed"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue(false);
            grid.Columns["IsWarranty"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue(false);
        }

		public void OnNavigatingFrom(CancelEventArgs e)
		{
        }

		public void OnNavigatedFrom()
		{
			// The shared navigation parameter is cleared on leaving so it is not read by the next
			// page.
			DatabaseOperator.NavigationParameter = null;
		}

		private async void BtnLoad_Click(object sender, RoutedEventArgs e)
		{
			// Reloading discards unsaved tracked edits, so the user is asked first, and answering
			// No keeps them.
			if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
				return;
			await ViewModel.FillData();
		}

		private async void BtnAdd_Click(object sender, RoutedEventArgs e)
		{
			// Adding starts from the view model's current customer, while editing passes a
			// one-element list of cheque ids.
			AddCheque dlg = new AddCheque(ViewModel.Customer);
			await ChequeDialog(dlg);
		}

		private void BtnMultiPrint_Click(object sender, RoutedEventArgs e)
		{
            try
            {
				// The pkId of every selected row is boxed as object so the list can feed the
				// report's multi-value ChequeId parameter.
				var selected = (from x in grid.SelectedItems select (object)((ChequeView)x).pkId).ToList();
				var reportType = typeof(PrintCheque);
				var report = new Report("", reportType, "ChequeId", selected, false, LabelTypes.Address);
				report.Show();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
		}

		private async void BtnEdit_Click(object sender, RoutedEventArgs e)
		{
            try
            {
				// CommandParameter is cast to the cheque's int pkId; any failure in the cast or
				// the dialog is reported as a connection error.
				AddCheque dlg = new AddCheque(new List<int>() { (int)(sender as Button).CommandParameter });
				await ChequeDialog(dlg);
			}
			catch
			{
                DatabaseOperator.ConnectError();
            }
		}

		private void BtnPrint_Click(object sender, RoutedEventArgs e)
		{
			int intChequeId = (int)(sender as Button).CommandParameter;
			// A single cheque is printed by setting the ChequeId parameter directly instead of
			// passing an id list.
			var print = new PrintCheque();
			print.ReportParameters["ChequeId"].Value = intChequeId;
			Report report = new Report(print, false, LabelTypes.Address, 1);
			report.Show();
		}

		private async System.Threading.Tasks.Task ChequeDialog(AddCheque dlg)
		{
			// Without the AddCheque permission the dialog is never shown.
			if (!User.GetPermission(Actions.AddCheque, true))
				return;
            try
            {
				// Only a true result counts as accepted; both false and null take the undo branch.
				var result = dlg.ShowDialog();

				if (result.GetValueOrDefault())
				{
					ViewModel.Waiting = true;
					await ViewModel.FillData();
					ViewModel.Waiting = false;
					if (dlg.Print)
					{
						// Prints the cheques that the dialog itself produced, not the grid
						// selection.
						var selected = (from x in dlg.Cheques select (object)x.pkId).ToList();
						var reportType = typeof(PrintCheque);
						var report = new Report("", reportType, "ChequeId", selected, false, LabelTypes.Address);
						report.Show();
					}
				}
				else
				{
                    // The dialog shares the view model's context, so cancelling undoes whatever it
                    // staged there; otherwise a later save or reload would include it.
                    UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
                }
			}
            catch (Exception ex)
            {
                ViewModel.Waiting = false;
                // The alert is shown through the dispatcher so it runs on the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Alert.Show(ex.Message, "خطا در پایگاه داده", this);
                });
            }
		}

		private async void BtnDelete_Click(object sender, RoutedEventArgs e)
		{
			if (ModernDialog.ShowMessage("آیا از حذف چک مطمئن هستید؟", "حذف چک", MessageBoxButton.YesNo) == MessageBoxResult.No)
				return;
			try
			{
				int pkId = (int)(sender as Button).CommandParameter;
				ViewModel.Waiting = true;
				// On failure the handler returns before reloading, so Waiting is cleared in the
				// catch.
				await ViewModel.DataBase.Database.ExecuteSqlCommandAsync("DELETE FROM [dbo].[Cheques] WHERE pkId = ({0})", pkId);
			}
			catch
			{
				ViewModel.Waiting = false;
				DatabaseOperator.ConnectError();
				return;
			}
			await ViewModel.FillData();
		}

		private async void BtnDeleteMultiple_Click(object sender, RoutedEventArgs e)
		{
			if (ModernDialog.ShowMessage("آیا از حذف چک ها مطمئن هستید؟", "حذف چک", MessageBoxButton.YesNo) == MessageBoxResult.No)
				return;
			try
			{
				ViewModel.Waiting = true;
				var Ids = (from ChequeView x in grid.SelectedItems select (object)x.pkId).ToList();
				// Builds one numbered placeholder per id; three ids give "{0},{1},{2}", so the
				// statement reads IN ({0},{1},{2}) with the ids bound as parameters.
				string idList = string.Join(",", Ids.Select((x, i) => "{" + i + "}"));
				await ViewModel.DataBase.Database.ExecuteSqlCommandAsync("DELETE FROM [dbo].[Cheques] WHERE pkId IN (" + idList + ")", Ids.ToArray());
			}
			catch
			{
				ViewModel.Waiting = false;
				DatabaseOperator.ConnectError();
				return;
			}
			await ViewModel.FillData();
		}

		private async void BtnPassed_Click(object sender, RoutedEventArgs e)
		{
			var item = (ChequeView)(sender as Button).CommandParameter;
			// The new value is the opposite of the current one, and a null IsPassed counts as not
			// passed, so it becomes "1"; T only picks the wording of the confirmation.
			var W = item.IsPassed == true ? "0" : "1";
			var T = item.IsPassed == true ? "نشده" : "شده";
			if (ModernDialog.ShowMessage("آیا از تغییر وضعیت چک به پاس " + T + " مطمئن هستید?", "تغییر وضعیت چک", MessageBoxButton.YesNo) == MessageBoxResult.No)
				return;
			try
			{
				ViewModel.Waiting = true;
				await ViewModel.DataBase.Database.ExecuteSqlCommandAsync("UPDATE [dbo].[Cheques] SET [IsPassed] = {0} WHERE pkId = {1}", W, item.pkId);
			}
			catch
			{
				ViewModel.Waiting = false;
				DatabaseOperator.ConnectError();
				return;
			}
			// The SQL update bypasses the tracked entity, so only this reload shows the new state.
			await ViewModel.FillData();
		}
	}
}
