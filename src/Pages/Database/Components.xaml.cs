/*
 * Lets users edit their company's components directly in a grid bound to ViewModel.DataBase. Edits
 * stay as pending tracked changes until Save, which requires the AddComponent permission. On
 * arrival it loads the data and, only if that succeeds, fills the type list with the types whose
 * main category belongs to the user's company. Leaving or reloading with unsaved changes asks for
 * confirmation first. New rows and bulk-added components are stamped with the current company and
 * date. Printing uses a HeadLabel address label when Ctrl is held, and otherwise the Components
 * serials report.
 */
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using Salary.Reports.DatabaseReports;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Reporting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
	/// <summary>
	/// Interaction logic for Components.xaml
	/// </summary>
	public partial class Components : UserControl, IPageContent
	{
		public Components()
		{
			InitializeComponent();
		}

		public void OnNavigatingTo(CancelEventArgs e)
		{

		}

		public async System.Threading.Tasks.Task OnNavigatedTo()
		{
			DatabaseOperator.ClearAllFilters(grid);
            // FillData reports success as a bool; the type list is queried only after a successful
            // load.
            if (await ViewModel.FillData())
            {
                try
				{
					cmdComponents.ItemsSource = await ViewModel.DataBase.type.Where(x=>x.TypeMainCategory.CompanyId == User.CompanyId).ToArrayAsync();
				}
				catch
				{
					DatabaseOperator.ConnectError();
				}
            }
		}

		public void OnNavigatingFrom(CancelEventArgs e)
		{
			// Declining the prompt cancels navigation, so unsaved edits stay on screen.
			if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
			{
				e.Cancel = true;
			}
		}

		public void OnNavigatedFrom()
		{
		}

		private async void BtnLoad_Click(object sender, RoutedEventArgs e)
		{
            if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            await ViewModel.FillData();
        }

		private async void btnSave_Click(object sender, RoutedEventArgs e)
		{
			if (User.GetPermission(Actions.AddComponent, true))
			{
				ViewModel.Waiting = true;
				// Without the permission nothing is saved and the changes remain pending in the
				// context.
				await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
				ViewModel.Waiting = false;
			}
		}

		private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
		{
			// New rows start with the current time and the user's company, so they fall within the
			// company-scoped queries used elsewhere on the page.
			Component component = new Component() { sdate = DateTime.Now , CompanyId = User.CompanyId};
			e.NewObject = component;
			GridViewDataControl owner = e.OwnerGridViewItemsControl;
			// Focus moves to the first column and the input language switches to US English so
			// typing starts there in Latin characters.
			owner.CurrentColumn = owner.Columns[0];
			InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
		}

		private void btnPrintOne_Click(object sender, RoutedEventArgs e)
		{
			string strSerials = (sender as Button).CommandParameter.ToString();
			// The Ctrl key state at click time picks the report: an address label fed the serial
			// as its CSV source, or the Components report filtered by the Serial parameter.
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
                var head = new HeadLabel
                {
                    CSVDataSource = { Source = strSerials },
                };

                Report report = new Report(head, false, LabelTypes.Address, 1);
                report.Show();
            }
			else
			{
				var comp = new Salary.Reports.DatabaseReports.Components();
				comp.ReportParameters["Serial"].Value = strSerials;

				Report report = new Report(comp, true, LabelTypes.Serials, 1);
				report.Show();
			}
			
		}

		private void btnPrint_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var compsList = (from x in grid.SelectedItems select ((Component)x).Serial).ToList();
				// Quotes and joins the serials, so A1 and B2 become 'A1','B2' for the report and
				// the label source.
				string listSerials = "'" + string.Join("','", compsList) + "'";

                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    var head = new HeadLabel
                    {
                        CSVDataSource = { Source = listSerials },
                    };

                    Report report = new Report(head, false, LabelTypes.Address, 1);
                    report.Show();
                }
                else
                {
                    var comp = new Salary.Reports.DatabaseReports.Components(true, listSerials);
				    comp.ReportParameters["Serial"].Value = "1";

				    Report report = new Report(comp, true, LabelTypes.Serials, 1);
				    report.Show();
                }
			}
			catch (Exception)
			{
				DatabaseOperator.ConnectError();
			}
		}

		private void Grid_CellValidating(object sender, GridViewCellValidatingEventArgs e)
		{
            if (e.Cell.Column.UniqueName == "Serial")
			{
				// A cleared serial is rejected before any database lookup.
				if (e.NewValue == null)
				{
					e.IsValid = false;
					e.ErrorMessage = "شماره وارد شده نامعتبر است";
					return;
				}
				var newValue = e.NewValue.ToString();
				try
				{
					var row = (e.Row.DataContext as Component);
					// Counts other components of the same company with this serial; excluding the
					// row's own ID lets an unchanged serial pass when a row is edited.
					if (ViewModel.DataBase.Component.Count(x => x.Serial == newValue && x.ID != row.ID && x.CompanyId == User.CompanyId) != 0)
					{
						e.IsValid = false;
						e.ErrorMessage = "شماره وارد شده تکراری است";
					}

				}
				catch
				{
					// If the lookup fails, the edit is blocked rather than accepted unchecked.
					e.IsValid = false;
					e.ErrorMessage = "خطا در ارتباط با پایگاه داده";
				}
			}
		}

		private void Grid_RowValidating(object sender, GridViewRowValidatingEventArgs e)
		{
		}

		private void BtnAddMultiple_Click(object sender, RoutedEventArgs e)
		{
			// The dialog is given the page's own context.
			AddMultipleComponents electric = new AddMultipleComponents(ViewModel.DataBase);
			var result = electric.ShowDialog();

			if (result.GetValueOrDefault())
			{
				var viewModel = electric.DataContext as AddMultipleComponentsViewModel;
				// One Component is created per serial, all sharing the dialog's explanation, date
				// and type; they are only staged in the context until Save.
				foreach (var item in viewModel.SerialsList)
				{
					ViewModel.DataBase.Component.Add(
						new Component
						{
							Explain = viewModel.Explain,
							sdate = viewModel.Date,
							Serial = item,
							Type = viewModel.CompoentTypeId.Value,
                            CompanyId = User.CompanyId
						}
					);
				}
			}
		}
	}
}
