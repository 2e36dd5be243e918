/*
 * Code-behind for a WPF page that shows and edits one month of attendance rows (tbl_Presences) for
 * a company's staff in a Telerik grid. The grid is bound to a view model whose Entity Framework
 * context, ViewModel.Database, holds every edit until the save button writes it. Navigation hooks
 * check a permission before the page opens, load lookup lists and the current Persian-calendar
 * year and month, and ask before the user leaves with unsaved changes. Button handlers add rows to
 * that shared context (card-reader imports, generated leave rows, new grid rows) or read its Local
 * cache to show a table or find overlapping times. Mission confirmation instead uses its own
 * context and saves at once. After rows are added or reloaded, AddGridSort reapplies the date and
 * entrance ordering.
 */
using Salary.Classes;
using Salary.ViewModels.Salaries;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FirstFloor.ModernUI.Windows.Controls;
using System.Globalization;
using FirstFloor.ModernUI.Presentation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using FirstFloor.ModernUI;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// Interaction logic for Presences.xaml
    /// </summary>
    public partial class Precenses : UserControl, IPageContent
    {
        /// <summary>
        /// Company-scoped person list loaded in OnNavigatedTo; it feeds both person combo boxes.
        /// </summary>
        private IEnumerable< tbl_Persons> _persons;
        /// <summary>
        /// All work types with no company filter, used as the work type combo source.
        /// </summary>
        private IEnumerable<tbl_WorkTypes> _workTypes;

        public Precenses()
        {
            
            InitializeComponent();
            
        }

        /// <summary>
        /// Runs before the page is shown; cancelling the event when User.GetPermission denies
        /// ShowSalary stops navigation from reaching the page.
        /// </summary>
        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ShowSalary, true))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Loads lookup data with a short-lived context separate from ViewModel.Database, so these
        /// lists are not tracked by the context that the save button writes. Any exception in
        /// loading or FillData goes to DatabaseOperator.ConnectError, and Waiting is cleared in
        /// every case.
        /// </summary>
        public async Task OnNavigatedTo()
        {
            try
            {
                ViewModel.Waiting = true;
                List<Months> months = new List<Months>(); ;
                WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();
                _persons = await db.tbl_Persons.Where(x => x.CompanyId == User.CompanyId).ToArrayAsync();
                _workTypes = await db.tbl_WorkTypes.ToArrayAsync();
                months= await db.Months.ToListAsync();
                var now = DateTime.Now;
                var pc = new System.Globalization.PersianCalendar();
                ViewModel.Year = pc.GetYear(now);
                // Relies on the Months table returning its rows in month order, so PersianCalendar
                // month 1 maps to index 0; for example, month 7 picks months[6]. A table with
                // fewer rows than the current month number throws here and lands in the catch.
                ViewModel.Month = months[pc.GetMonth(now) - 1];
                cmbPersons.ItemsSource = _persons;
                // The default-person picker offers only active people of the company, while
                // cmbPersons keeps the full list including inactive ones.
                cmbDefaultPerson.ItemsSource = _persons.Where(x => x.IsActive && x .CompanyId==User.CompanyId);
                cmbWorkTypes.ItemsSource = _workTypes;
                cmbMonths.ItemsSource = months;
                await ViewModel.FillData();
                // The handler is attached only after the first FillData, so the Year and Month
                // assignments above do not invoke it during setup.
                ViewModel.PropertyChanged += ViewModel.PrecensesViewModel_PropertyChanged;
                AddGridSort();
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
        /// When ViewModel.Database tracks changes, a yes/no question is asked. Answering No cancels
        /// navigation and keeps the edits in memory; answering Yes leaves with them still unsaved
        /// in the context.
        /// </summary>
        public void OnNavigatingFrom(CancelEventArgs e)
        {
            if (ViewModel.Database.ChangeTracker.HasChanges())
            {
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                    
                }
            }
        }

        public void OnNavigatedFrom()
        {
        }
        /// <summary>
        /// Replaces any user-chosen sort with Date then Entrance, both ascending, so rows for one
        /// day appear in entry order. Columns are looked up by the unique names "Date" and
        /// "Entrance", which the grid markup must define. Handlers call this after they add or
        /// reload rows.
        /// </summary>
        void AddGridSort()
        {
            grid.SortDescriptors.Clear();
            ColumnSortDescriptor sortDescriptor = new ColumnSortDescriptor() { Column = grid.Columns["Date"], SortDirection = System.ComponentModel.ListSortDirection.Ascending };
            ColumnSortDescriptor sortDescriptor1 = new ColumnSortDescriptor() { Column = grid.Columns["Entrance"], SortDirection = System.ComponentModel.ListSortDirection.Ascending };
            grid.SortDescriptors.Add(sortDescriptor);
            grid.SortDescriptors.Add(sortDescriptor1);
        }

        
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Writes every pending change in ViewModel.Database (imported rows, generated leaves,
        /// removals and grid edits) only when the user holds the AddSalary permission. Without it
        /// the click does nothing.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Actions.AddSalary, true))
            {
                ViewModel.Waiting = true;
                await DatabaseOperator.SaveDatabase(ViewModel.Database);
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Builds the object the grid inserts when the user adds a row: dated today and, if a
        /// default person is chosen, already assigned to that person. Editing starts in the first
        /// column, and the keyboard input language switches to fa-IR for typing.
        /// </summary>
        private void grid_AddingNewDataItem(object sender, Telerik.Windows.Controls.GridView.GridViewAddingNewEventArgs e)
        {
            var w=new tbl_Presences();
            w.Date=DateTime.Today;
            if (ViewModel.DefaultPerson != null)
                w.fkPerson = ViewModel.DefaultPerson.pkID;
            e.NewObject = w;
            e.OwnerGridViewItemsControl.CurrentColumn = e.OwnerGridViewItemsControl.Columns[0];
            
            System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }

        private void cmbDefaultPerson_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void grid_Filtering(object sender, Telerik.Windows.Controls.GridView.GridViewFilteringEventArgs e)
        {
           
        }

        /// <summary>
        /// Shows a modal table for the default person and the selected month; without a default
        /// person nothing happens.
        /// </summary>
        private async void btnShowTable_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.DefaultPerson != null)
            {
                try
                {
                    ViewModel.Waiting = true;
                    DateTime startDate;
                    DateTime endDate;
                    // Fills startDate and endDate for the selected year and month; both bounds are
                    // inclusive in the filters below.
                    DatabaseOperator.GetStartEndDate(ViewModel.Year, ViewModel.Month.pkId,out startDate,out endDate);
                    var holidays = await ViewModel.Database.tbl_Holidays.Where(h => h.Date >= startDate && h.Date <= endDate && h.CompanyId==User.CompanyId).ToListAsync();
                    // Reads Local, so the table reflects unsaved grid edits but only rows already
                    // loaded into the context, while holidays come fresh from the database for the
                    // company.
                    var ph = ViewModel.Database.tbl_Presences.Local.Where(h => h.Date >= startDate && h.Date <= endDate && h.fkPerson == ViewModel.DefaultPerson.pkID).ToList();

                    PresencesTable pw = new PresencesTable(ph, holidays, ViewModel.DefaultPerson.tbl_WorkShift,ViewModel.Year,ViewModel.Month.pkId);
                    // Waiting is cleared before ShowDialog because the modal call blocks until the
                    // table closes.
                    ViewModel.Waiting = false;
                    pw.ShowDialog();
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
        /// Imports card-reader data for the people picked in the GetFromExcel dialog into the
        /// shared context after three database checks per person. A failed check aborts with a list
        /// of names, and nothing is saved until the save button.
        /// </summary>
        private async void btnGetFromExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GetFromExcel getFromExcelDlg = new GetFromExcel(ViewModel.Database, "دریافت حضورها", true);

                if (getFromExcelDlg.ShowDialog() == true)
                {
                    ViewModel.Waiting = true;
                    DateTime sDate;
                    DateTime eDate;
                    bool isOk = true;
                    List<string> names = new List<string>();
                    
                    // First gate: dbo.CheckNoAcceptedCards runs per person for the selected year
                    // and month. A false result, or no row (which FirstOrDefaultAsync turns into
                    // false), collects the name, and any false stops the import.
                    foreach (var person in getFromExcelDlg.Persons)
                    {
                        var b = await ViewModel.Database.Database.SqlQuery<bool>("select dbo.CheckNoAcceptedCards({0},{1},{2})", person.pkID, ViewModel.Year, ViewModel.Month.pkId).FirstOrDefaultAsync();
                        isOk &= b;
                        if (!b)
                            names.Add(person.FullName);
                    }
                    if(!isOk)
                    {
                        Alert.Show("افراد زیر دارای ورود و خروجهای تایید نشده هستند" + Environment.NewLine + string.Join(Environment.NewLine, names), "خواندن از کارت خوان", this);
                        ViewModel.Waiting = false;
                        return;
                    }
                    // Second gate with dbo.CheckCards, read with SingleAsync, so a result other
                    // than exactly one row throws into the catch and is shown. isOk is still true
                    // and names still empty here, because a failure above already returned.
                    foreach (var person in getFromExcelDlg.Persons)
                    {
                        var b = await ViewModel.Database.Database.SqlQuery<bool>("select dbo.CheckCards({0},{1},{2})", person.pkID, ViewModel.Year, ViewModel.Month.pkId).SingleAsync();
                        isOk &= b;
                        if (!b)
                            names.Add(person.FullName);
                    }
                    if (!isOk)
                    {
                        Alert.Show("کارتها برای افراد زیر ناصحیح است" + Environment.NewLine + string.Join(Environment.NewLine, names), "خواندن از کارت خوان", this);
                        ViewModel.Waiting = false;
                        return;
                    }
                    // Third gate with dbo.CheckLeaves, following the same pattern as the first
                    // one.
                    foreach (var person in getFromExcelDlg.Persons)
                    {
                        var b = await ViewModel.Database.Database.SqlQuery<bool>("select dbo.CheckLeaves({0},{1},{2})", person.pkID, ViewModel.Year, ViewModel.Month.pkId).FirstOrDefaultAsync();
                        isOk &= b;
                        if (!b)
                            names.Add(person.FullName);
                    }
                    if (!isOk)
                    {
                        Alert.Show("افراد زیر دارای مرخصی های تایید نشده هستند" + Environment.NewLine + string.Join(Environment.NewLine, names), "خواندن از کارت خوان", this);
                        ViewModel.Waiting = false;
                        return;
                    }
                    
                    var persons = getFromExcelDlg.Persons.Select(x => x.pkID);
                    // LIKE pattern matched against the view's Date column: year Y and month 7 give
                    // "Y/07/%".
                    var date = $"{ViewModel.Year}/{ViewModel.Month.pkId:00}/%";
                    // Optionally removes the chosen people's existing rows for the month.
                    // RemoveRange only marks them deleted in the context, so they leave the
                    // database only on save.
                    if (getFromExcelDlg.RemovePreviusData)
                    {
                        DatabaseOperator.GetStartEndDate(ViewModel.Year, ViewModel.Month.pkId, out sDate, out eDate);
                        var r = ViewModel.Database.tbl_Presences.Where(x => persons.Contains(x.fkPerson)&& x.Date >=sDate && x.Date <= eDate).AsEnumerable();
                        ViewModel.Database.tbl_Presences.RemoveRange(r);
                    }
                    var ids = persons.ToArray();
                    // Builds one numbered placeholder per id so every value is passed as a
                    // parameter. Ids 5 and 8 give "PersonId IN ({0},{1})", the parameters become
                    // 5, 8 and the pattern, and the pattern is referenced as {2}, that is, at
                    // index ids.Length.
                    var filter = "PersonId IN (" + string.Join(",", ids.Select((x, i) => "{" + i + "}")) + ")";
                    var parameters = ids.Cast<object>().Concat(new object[] { date }).ToArray();
                    var s = "SELECT [WorkType],[PersonId],[GDate],[Date],[STime],[ETime] FROM [WorkTime].[dbo].[vAllWorkDataBaseSoftware] where " + filter + " and Date like {" + ids.Length + "}";
                    // Each view row becomes a new tbl_Presences in the context. The casts need
                    // GDate, STime and ETime to be non-null; otherwise an exception ends the loop
                    // and the catch shows it, leaving the rows added so far in the context.
                    foreach (var p in await ViewModel.Database.Database.SqlQuery<vAllWorkDataBaseSoftware>(s, parameters).ToListAsync())
                    {
                        ViewModel.Database.tbl_Presences.Add(new tbl_Presences() {fkPerson = p.PersonId, fkWorkType = p.WorkType,Date=(DateTime)p.GDate, EntranceTime = (TimeSpan)p.STime, ExitTime = (TimeSpan)p.ETime });
                    }
                    AddGridSort();
                }
            }
            catch (Exception ee)
            {
                Alert.Show(ee.Message, "", this);
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }


        /// <summary>
        /// Compares only the Hours and Minutes components, so seconds and whole days are ignored:
        /// 08:00:30 equals 08:00:10, and 1.08:00 equals 08:00.
        /// </summary>
        public bool IsEqualTimeSpan(TimeSpan t1, TimeSpan t2)
        {
            return (t1.Hours==t2.Hours && t1.Minutes==t2.Minutes);
        }
        /// <summary>
        /// True when t1 is later than t2 by hour, then by minute. Equal hours and minutes give
        /// false, and seconds and days are ignored, so 12:00 against 12:00 is not greater.
        /// </summary>
        public bool IsGreaterTimeSpan(TimeSpan t1, TimeSpan t2)
        {
            if(t1.Hours==t2.Hours)
            {
                return t1.Minutes > t2.Minutes;
            }
            else
            {
                return t1.Hours > t2.Hours;
            }
        }
        /// <summary>
        /// Generates LeaveNormal rows for shift time not covered by the default person's presences
        /// on each working day of the month. Rows are built on a background task and added to the
        /// context afterwards, unsaved.
        /// </summary>
        private async void btnFillLeaves_Click(object sender, RoutedEventArgs e)
        {

            if (ViewModel.DefaultPerson != null)
            {
                try
                {
                    var leaves = new List<tbl_Presences>();
                    await Task.Run(async () =>
                    {
                        ViewModel.Waiting = true;
                        DateTime startDate;
                        DateTime endDate;
                        // GetStartEndDate also returns the number of days in the month, which
                        // drives the day loop starting at startDate.
                        int noDaysInMonth = DatabaseOperator.GetStartEndDate(ViewModel.Year, ViewModel.Month.pkId, out startDate, out endDate);
                        var holidays = await ViewModel.Database.tbl_Holidays.Where(h => h.Date >= startDate && h.Date <= endDate && h.CompanyId == User.CompanyId).ToListAsync();
                        var presences = ViewModel.Database.tbl_Presences.Local.Where(h => h.Date >= startDate && h.Date <= endDate && h.fkPerson == ViewModel.DefaultPerson.pkID).ToList();

                        DateTime date = startDate;
                        for (int i = 1; i <= noDaysInMonth; i++)
                        {
                            // Fridays and company holidays are skipped entirely.
                            if (date.DayOfWeek != DayOfWeek.Friday
                                && holidays != null
                                && holidays.Where(x=> x.Date.Date==date.Date).Count() == 0)
                            {
                                TimeSpan entrance;
                                TimeSpan exit;
                                // Thursday uses the shift's weekend entrance and exit times; other
                                // days use the regular ones.
                                if (date.DayOfWeek == DayOfWeek.Thursday)
                                {
                                    entrance = ViewModel.DefaultPerson.tbl_WorkShift.EntranceTimeWeekend;
                                        exit = ViewModel.DefaultPerson.tbl_WorkShift.ExitTimeWeekend ;
                                }
                                else
                                {
                                    entrance = ViewModel.DefaultPerson.tbl_WorkShift.EntranceTime;
                                        exit = ViewModel.DefaultPerson.tbl_WorkShift.ExitTime;
                                    }

                                // Keeps presences on this date that touch the shift window,
                                // dropping those lying wholly before entrance or wholly after
                                // exit, and orders them by entrance.
                                var preset = presences
                                    .Where(x => 
                                            (x.Date.Date == date) && 
                                            !((x.EntranceTime<entrance) && (x.ExitTime<entrance)) &&
                                            !((x.EntranceTime>exit) && (x.ExitTime>exit)))
                                    .OrderBy(x => x.EntranceTime)
                                    .ToList();
                                // With no matching presence the whole shift becomes one leave,
                                // unless entrance equals exit to the minute, in which case no row
                                // is made.
                                if (preset.Count == 0 && !IsEqualTimeSpan(entrance, exit))
                                {
                                    var leave = new tbl_Presences() {fkPerson = ViewModel.DefaultPerson.pkID, EntranceTime = entrance, ExitTime = exit, Date = date, fkWorkType=(int)Salary.Models.WorkTypes.LeaveNormal };
                                    leaves.Add(leave);
                                }
                                else
                                {
                                        // For each presence ending before shift exit, a leave
                                        // covers the gap after it. The gap runs to shift exit for
                                        // the last presence, or to the next presence's entrance
                                        // otherwise, and zero-minute gaps are skipped. A shift of
                                        // 08:00–16:00 with presences 08:00–10:00 and 11:00–14:00
                                        // yields leaves 10:00–11:00 and 14:00–16:00.
                                        for (var k = 0; k < preset.Count; k++)
                                        {
                                            if (preset[k].ExitTime<exit)
                                            {
                                                if (k == preset.Count-1 && !IsEqualTimeSpan(preset[k].ExitTime, exit))
                                                {
                                                    var leave = new tbl_Presences() { fkPerson = ViewModel.DefaultPerson.pkID, EntranceTime = preset[k].ExitTime, ExitTime = exit, Date = date, fkWorkType = (int)Salary.Models.WorkTypes.LeaveNormal };
                                                    leaves.Add(leave);
                                                }
                                                else if (k < preset.Count - 1 && !IsEqualTimeSpan(preset[k].ExitTime, preset[k + 1].EntranceTime))
                                                {
                                                    var leave = new tbl_Presences() { fkPerson = ViewModel.DefaultPerson.pkID, EntranceTime = preset[k].ExitTime, ExitTime = preset[k+1].EntranceTime, Date = date, fkWorkType = (int)Salary.Models.WorkTypes.LeaveNormal };
                                                    leaves.Add(leave);
                                                }
                                        }
                                    }
                                }
                            }
                            date = date.AddDays(1);
                        }
                    });
                    // Leaves are added to the shared context in one AddRange once the background
                    // work has finished.
                    ViewModel.Database.tbl_Presences.AddRange(leaves);
                    AddGridSort();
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
            else
            {
                Alert.Show("شخص انتخاب نشده است", "",this);
            }
        }

        /// <summary>
        /// Opens the mission-costs dialog for the row whose button was clicked, after checking that
        /// year, month and default person are set. The button's CommandParameter carries that row.
        /// </summary>
        private void BtnCosts_Click(object sender, RoutedEventArgs e)
        {
            if(ViewModel.Year==0)
            {
                Alert.Show("سال انتخاب نشده است", "", this);
                return;
            }
            if(ViewModel.Month==null)
            {
                Alert.Show("ماه انتخاب نشده است", "", this);
                return;
            }
            if (ViewModel.DefaultPerson == null)
            {
                Alert.Show("شخص انتخاب نشده است", "",this);
                return;
            }
            var pr = (sender as Button).CommandParameter as tbl_Presences;
            var mc = new MissionCosts(ViewModel.Database, pr, ViewModel.Year, ViewModel.Month.pkId,ViewModel.DefaultPerson.pkID);
            mc.ShowDialog();
        }

        /// <summary>
        /// Reloads page data through FillData, first asking whether to discard pending changes;
        /// answering No keeps them and skips the reload. When the view model, its context or its
        /// change tracker is missing, no question is asked.
        /// </summary>
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            if(ViewModel!=null && ViewModel.Database != null && ViewModel.Database.ChangeTracker != null)
            {
                if (ViewModel.Database.ChangeTracker.HasChanges())
                {
                    if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به بارگزاری مجدد هستید؟", "", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        return;
                    }
                }
            }

            await ViewModel.FillData();
            AddGridSort();
        }

        /// <summary>
        /// Reports the dates on which the default person's rows overlap, using in-memory rows that
        /// include unsaved edits.
        /// </summary>
        private void BtnCheckOverlap_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.DefaultPerson == null)
            {
                Alert.Show("شخص انتخاب نشده است", "", this);
                return;
            }
            try
            {
                ViewModel.Waiting = true;
                // Sorting before grouping by Date keeps each day's rows in entrance order, so only
                // adjacent pairs need comparing.
                var rows = ViewModel.Database
                    .tbl_Presences.Local
                    .Where(x => x.fkPerson == ViewModel.DefaultPerson.pkID)
                    .OrderBy(x=>x.Date)
                    .ThenBy(x=>x.EntranceTime)
                    .GroupBy(x=>x.Date);
                var s = new List<string>();
                foreach (var row in rows)
                {
                    var list = row.ToList();
                    // A day is listed once, at its first pair where the earlier row exits after
                    // the next one enters. For example, 08:00–12:00 followed by 11:30–15:00 is
                    // flagged, while an exit of 12:00 followed by an entrance of 12:00 is not.
                    for(int i=1;i<list.Count;i++)
                    {
                        if (IsGreaterTimeSpan(list[i-1].ExitTime, list[i].EntranceTime))
                        {
                            s.Add(DatabaseOperator.Date2Persian(row.Key));
                            break;
                        }
                    }
                }
                if (s.Count > 0)
                {
                    Alert.Show("وجود تداخل در روزهای زیر" + Environment.NewLine + string.Join(Environment.NewLine, s), "تداخل ساعات کاری", this);
                }
                else
                {
                    Alert.Show("تداخلی یافت نشد", "ساعات کاری", this);
                }
                
            }
            catch { }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Turns approved missions of the chosen people into per-day tbl_DashMission rows through
        /// its own context fdb, separate from the grid's context, and saves them immediately.
        /// </summary>
        private async void BtnConfirmMissons_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var fdb = new WorkTimeDatabaseEntities();
                GetFromExcel getFromExcelDlg = new GetFromExcel(ViewModel.Database, "تایید ماموریت ها", true);

                if (getFromExcelDlg.ShowDialog() == true)
                {
                    ViewModel.Waiting = true;
                    DateTime sDate;
                    DateTime eDate;
                    bool hasUnNoticedMissions = false;
                    List<string> names = new List<string>();
                    
                    // Any person for whom dbo.HasNotNoticedMisson returns true blocks the whole
                    // operation. SingleAsync throws if the function does not return exactly one
                    // row.
                    foreach (var person in getFromExcelDlg.Persons)
                    {
                        var b = await fdb.Database.SqlQuery<bool>("select dbo.HasNotNoticedMisson({0},{1},{2})", person.pkID, ViewModel.Year, ViewModel.Month.pkId).SingleAsync();
                        hasUnNoticedMissions |= b;
                        if (b)
                            names.Add(person.FullName);
                    }
                    if (hasUnNoticedMissions)
                    {
                        Alert.Show("افراد زیر دارای ماموریت توجه نشده هستند" + Environment.NewLine + string.Join(Environment.NewLine, names), "تایید ماموریت ها", this);
                        ViewModel.Waiting = false;
                        return;
                    }

                    var persons = getFromExcelDlg.Persons.Select(x => x.pkID);
                    DatabaseOperator.GetStartEndDate(ViewModel.Year, ViewModel.Month.pkId, out sDate, out eDate);
                    // Previous rows for the month are removed only when the dialog asks for it.
                    // The removal is saved together with the new rows by the single
                    // SaveChangesAsync below.
                    if (getFromExcelDlg.RemovePreviusData)
                    {
                        var r = fdb.tbl_DashMission.Where(x => persons.Contains(x.fkPersonID) && x.Date >= sDate && x.Date <= eDate).AsEnumerable();
                        fdb.tbl_DashMission.RemoveRange(r);
                    }

                    foreach(var personId in persons)
                    {
                        // A mission qualifies when Status is true and it starts or ends within the
                        // month.
                        var misons = await fdb.Tbl_missions
                            .Where(x => x.fk_personID == personId 
                            && x.Status.HasValue 
                            && x.Status.Value
                            && ((x.Fdate >= sDate && x.Fdate <= eDate) ||(x.Tdate >= sDate && x.Tdate <= eDate)))
                            .ToListAsync();
                        foreach (var missions in misons)
                        {
                            // The day span comes from DayOfYear, and a negative value means the
                            // mission crosses a year end. Fdate at DayOfYear 364 and Tdate at
                            // DayOfYear 2 give -362, then 3 after adding 365 (plus one when
                            // Tdate's year is a leap year), so days 0 through 3 are walked.
                            int noDays = missions.Tdate.DayOfYear - missions.Fdate.DayOfYear;
                            if (noDays < 0)
                            {
                                noDays+= 365;
                                if(DateTime.IsLeapYear(missions.Tdate.Year))
                                    noDays+= 1;
                            }
                            for (int day = 0; day <= noDays; day++)
                            {
                                var d = missions.Fdate.AddDays(day);
                                // Only days inside the month get rows, so a mission crossing a
                                // month boundary contributes only its days in this month.
                                if (d >= sDate.Date && d <= eDate)
                                {
                                    // Distance is taken from transfer_cost only on the first day
                                    // and only when Mvehicle equals 2.
                                    int distance = day == 0 && missions.transfer_cost != null && missions.Mvehicle == 2 ? (int)missions.transfer_cost : 0;
                                    // The first day starts at the mission's start time and later
                                    // days at midnight. The last day, or a one-day mission, ends
                                    // at the mission's end time, and other days at 23:59:59. A
                                    // mission from 14:00 on day 0 to 10:00 on day 2 yields
                                    // 14:00–23:59:59, 00:00–23:59:59 and 00:00–10:00.
                                    TimeSpan s = day == 0 ? missions.Fdate.TimeOfDay : new TimeSpan(0, 0, 0);
                                    TimeSpan end = day == noDays || noDays==0 ? missions.Tdate.TimeOfDay : new TimeSpan(23, 59, 59);
                                    var tbl_DashMission = new tbl_DashMission() { fkPersonID = missions.fk_personID, Distance = distance, Date = d, Type = missions.Mtype, STime = s, ETime = end };
                                    fdb.tbl_DashMission.Add(tbl_DashMission);

                                }
                            }
                        }
                    }
                    await fdb.SaveChangesAsync();

                    AddGridSort();

                    Alert.Show("با موفقیت انجام شد", "تایید ماموریت ها", this);
                }
            }
            catch (Exception ee)
            {
                Alert.Show(ee.Message, "", this);
            }
            finally
            {
                ViewModel.Waiting = false;
            }

        }

        /// <summary>
        /// Opens the sub-mission dialog for the clicked row, passing the shared context
        /// ViewModel.Database.
        /// </summary>
        private void BtnSubMission_Click(object sender, RoutedEventArgs e)
        {
            var pr = (sender as Button).CommandParameter as tbl_Presences;
            var addSubMission = new AddSubMission(pr, ViewModel.Database);
            addSubMission.ShowDialog();
        }
    }
}
