/*
 * Runs SQL text typed by the user against the main connection string and shows the first result
 * set in a grid, for users with the ManualQuery permission. Before the query runs, placeholders
 * written as {name} or {type:name} are replaced with values the user is prompted for. Queries can
 * be saved by name for the current company through the context that the navigation handlers
 * create. Picking a saved query copies its text into the editor, and the grid can be exported to
 * Excel or PDF.
 */
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Path = System.IO.Path;
using DocumentFormat.OpenXml.Wordprocessing;
using FirstFloor.ModernUI.Windows;
using System.Text.RegularExpressions;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using System.Data.SqlTypes;

namespace Salary.Pages.Database
{
    public partial class Manual : UserControl, IPageContent
    {
        /// <summary>
        /// Created anew on each navigation to the page; txtAddQuery_Click saves through it, so a
        /// navigation handler must have run first.
        /// </summary>
        DatabaseEntities db;
        /// <summary>
        /// Created only in the parameterless OnNavigatedTo, which btnLoad_Click relies on to show
        /// and close the wait indicator.
        /// </summary>
        Classes.SplashScreen splash;

        #region Core

        public Manual()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {

        }

        public async Task OnNavigatedTo()
        {
            splash = new Classes.SplashScreen(this);
            splash.showWaitIndicator();
            db = new DatabaseEntities();
            try
            {
                // Only queries saved for the current user's company are offered.
                cmbSavedQueries.ItemsSource = await db.Queries.
                    Where(x => x.CompanyId == User.CompanyId).
                    ToListAsync();
            }
            catch
            {
                // Any failure while loading shows the connection error; the finally block still
                // closes the indicator.
                DatabaseOperator.ConnectError();
            }
            finally
            {
                splash.Close();
            }

        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {

        }

        public void OnNavigatedFrom()
        {

        }
        #endregion

        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {

            if (User.GetPermission(Actions.ManualQuery))
            {
                // The query runs on its own SqlConnection, built from the settings connection
                // string, separate from the db context.
                var conStr = Properties.Settings.Default.Main;
                using (SqlConnection connection = new SqlConnection(conStr))
                {
                    try
                    {

                        SqlCommand command = connection.CreateCommand();
                            
                        SqlDataAdapter adapter = new SqlDataAdapter();
                        string query = txtQuery.Text;
                        // Matches "{name}" or "{type:name}": for example "{pdate:From}" gives type
                        // "pdate" and name "From", while "{Id}" gives only the name "Id", and the
                        // type group does not succeed.
                        Regex regx = new Regex(@"{((?<type>\w+):)*(?<name>[^}]+)}");
                        bool isOK = true;
                        // Each placeholder is replaced with the value returned for it; once isOK
                        // is false, every remaining placeholder becomes an empty string and the
                        // query is not run.
                        query = regx.Replace(query, match =>
                        {
                            string res = string.Empty;
                            if (isOK)
                            {

                                RadWindow.Prompt(match.Groups["name"].Value + " ?", (s, ed) =>
                                {
                                    // A cancelled prompt or an empty answer stops the whole run.
                                    if (ed.DialogResult != true || ed.PromptResult == null || ed.PromptResult == string.Empty)
                                    {
                                        isOK = false;
                                        return;
                                    }
                                    res = ed.PromptResult;
                                    if (match.Groups["type"].Success)
                                    {
                                        // The type is compared in lower case, so "PDate" also
                                        // matches. The answer is converted from a Persian date to
                                        // a Gregorian one, formatted as yyyy/MM/dd with en-US
                                        // digits, and wrapped in single quotes. Answers of any
                                        // other type, and untyped ones, are inserted as typed.
                                        if (match.Groups["type"].Value.ToLower() == "pdate")
                                        {
                                            var dt = DatabaseOperator.ConvertPersianDateToGregorian(res);
                                            res ="'"+ dt.ToString("yyyy/MM/dd", new System.Globalization.CultureInfo("en-US"))+"'";
                                        }
                                    }
                                });
                                return res;
                            }
                            else
                                return "";
                        });
                        if (isOK)
                        {
                            splash.showWaitIndicator();
                            command.CommandText = query;
                            adapter.SelectCommand = command;
                            var ds = new DataSet();
                            // Fill runs off the UI thread; SqlDataAdapter opens and closes the
                            // connection itself when it finds it closed.
                            await Task.Run(() =>
                            {
                                adapter.Fill(ds);
                            });
                            // The first result set is shown; a statement that returns none
                            // leaves the grid empty.
                            grid.ItemsSource = ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Shows the exception message and up to two levels of inner messages, one
                        // alert each.
                        splash.Close();
                        Alert.Show(ex.Message, "", this);
                        if (ex.InnerException != null)
                        {
                            Alert.Show(ex.InnerException.Message, "", this);
                            if (ex.InnerException.InnerException != null)
                            {
                                Alert.Show(ex.InnerException.InnerException.Message, "", this);
                            }
                        }
                    }
                    finally
                    {
                        splash.Close();
                    }
                }
            }
        }

        private async void btnExport_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".xlsx",
                Filter = String.Format("{1} files (.{0})|.{0}|{3} files (.{2})|.{2}", "xlsx", "Excel" ,"pdf", "Portable Document Format"),
                FilterIndex = 1
            };
            if (dialog.ShowDialog() == true)
            {

                grid.IsBusy = true;
                // The file is opened on a worker thread, but the grid belongs to the UI thread, so
                // each export is sent back through Dispatcher.Invoke; the stream is disposed only
                // after that call returns.
                await Task.Run(() =>
                {
                    try
                    {
                        if (Path.GetExtension(dialog.FileName) == ".xlsx")
                        {
                            using (var output = dialog.OpenFile())
                            {
                                Dispatcher.Invoke(new Action(() => grid.ExportToXlsx(output)));
                            }
                        }
                        else if (Path.GetExtension(dialog.FileName) == ".pdf")
                        {
                            using (var stream = dialog.OpenFile())
                            {
                                Dispatcher.Invoke(new Action(() => grid.ExportToPdf(stream)));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error alert is also marshalled to the UI thread.
                        Dispatcher.Invoke(new Action(() => Alert.Show(ex.Message, "Export Data", this)));
                    }
                });
                grid.IsBusy = false;
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
        }

        private async void txtAddQuery_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Actions.ManualQuery))
            {
                // Looks for a query with the same name in the same company. Answering Yes
                // overwrites its text; No leaves it unchanged, but the save below still runs.
                var q = db.Queries.Where(x => x.CompanyId == User.CompanyId && x.Name == txtQueryName.Text).
                    FirstOrDefault();
                if (q != null)
                {
                    if (ModernDialog.ShowMessage("این کوئری وجود دارد. آیا می‌خواهید آن را جایگزین کنید?", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        q.Query = txtQuery.Text;
                    }
                }
                else
                {
                    db.Queries.Add(new Queries()
                    {
                        Name = txtQueryName.Text,
                        Query = txtQuery.Text,
                        CompanyId = User.CompanyId
                    });
                }

                // After saving, the combo box is refilled from the same context, so a new or
                // changed query shows at once.
                await DatabaseOperator.SaveDatabase(db);
                cmbSavedQueries.ItemsSource = db.Queries.Where(x => x.CompanyId == User.CompanyId).ToList();
            }
        }

      

    public void OnFragmentNavigation(FragmentNavigationEventArgs e)
    {

    }

    public void OnNavigatedFrom(NavigationEventArgs e)
    {

    }

    /// <summary>
    /// This overload also creates a fresh context and loads the company's queries, showing the
    /// grid's busy indicator instead of the splash.
    /// </summary>
    public async void OnNavigatedTo(NavigationEventArgs e)
    {
        db = new DatabaseEntities();
        try
        {
            grid.IsBusy = true;
            cmbSavedQueries.ItemsSource = await db.Queries.
                Where(x => x.CompanyId == User.CompanyId).
                ToArrayAsync();
        }
        catch
        {
            DatabaseOperator.ConnectError();
        }
        finally
        {
            grid.IsBusy = false;
        }
    }

    public void OnNavigatingFrom(NavigatingCancelEventArgs e)
    {

    }

    #region Database Methods

    private void cmbSavedQueries_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The text of the first newly selected query is copied into the editor; clearing the
        // selection changes nothing.
        if (User.GetPermission(Actions.ManualQuery))
        {       if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var query = e.AddedItems[0] as Queries;
                    txtQuery.Text = query.Query;
            }
        }
    }

    #endregion

    }
}
