/*
 * Loads one company's insurance rows for a Persian-calendar year and month, lets the user edit,
 * generate, split and delete them, and saves them after checks. Each tInsurance row carries
 * tSubInsurance rows, one per agreement, and at save each parent's amounts must equal the sum of
 * its sub rows. LoadData must run before anything else touches db, because it creates the context
 * that every handler shares. The grid's computed columns read the HasUnemploymentInsurances flags,
 * which LoadData fills on its first run. BtnCalc rebuilds the period's rows from salary records,
 * but nothing reaches the database until the OK handler saves.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Aggregates;
using Salary.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Salary.Classes.Salaries;
using Salary.ViewModels.Salaries;

namespace Salary.Pages.SalaryPages
{
    public partial class AddInsurance : ModernWindow
    {
        /// <summary>
        /// LoadData creates a new context here on every call. Entities taken from an earlier
        /// context must not be mixed with the new one, which is why LoadData keeps the agreement by
        /// id instead of by reference.
        /// </summary>
        private WorkTimeDatabaseEntities db;

        /// <summary>
        /// Set by the caller. When Year is given, InitAsync reads Month.Value as well, so Month
        /// must be given too.
        /// </summary>
        private int? Year, Month;

        /// <summary>
        /// Whether each person of the company pays unemployment insurance, by person id
        /// </summary>
        private Dictionary<int, bool> HasUnemploymentInsurances;

        #region Properties

        /// <summary>
        /// Reads db, so it only works once LoadData has assigned the context. It then exposes the
        /// tracked persons of that context.
        /// </summary>
        public ObservableCollection<tbl_Persons> Persons
        {
            get
            {
                return db.tbl_Persons.Local;
            }
        }

        #endregion Properties

        #region Singleton
        private static AddInsurance _Instance;
        /// <summary>
        /// Set by the constructor, and cleared by Cancel and by a successful save.
        /// </summary>
        public static AddInsurance Instance { get { return _Instance; } private set { _Instance = value; } }

        #endregion Singleton

        #region Constructor

        public AddInsurance(int? year = null, int? month = null)
        {
            InitializeComponent();

            Year = year;
            Month = month;

            //Custom grid columns

            Func<tInsurance, int> EmploeeInsuranceF = (x) => (int)Math.Ceiling(x.Mashmool * 0.07m);
            // The same delegate feeds each cell, through the expression, and the footer aggregate,
            // so the footer is the sum of the rounded cells. For example, Mashmool 1001 gives 1001
            // × 0.07 = 70.07, which rounds up to 71.
            insuranceEmployeeCol.Expression = (Expression<Func<tInsurance, int>>)(x => EmploeeInsuranceF(x));
            insuranceEmployeeFunc.AggregationExpression = x => x.Select(EmploeeInsuranceF).Sum();


            // For example, Mashmool 1001 gives 200.2, which rounds up to 201.
            Func<tInsurance, int> EmployerInsuranceF = (x) => (int)Math.Ceiling(x.Mashmool * 0.20m);
            insuranceEmployerCol.Expression = (Expression<Func<tInsurance, int>>)(x => EmployerInsuranceF(x));
            insuranceEmployerFunc.AggregationExpression = x => x.Select(EmployerInsuranceF).Sum();

            // Looks up the flag by PersonId, so a row whose person is not in the dictionary
            // throws. For example, Mashmool 1001 gives 31 when the flag is true and 0 when it is
            // false.
            Func<tInsurance, int> UnemploymentInsuranceF =
                (inc) => HasUnemploymentInsurances[inc.PersonId] ? (int)Math.Ceiling(inc.Mashmool * 0.03m) : 0;

            insuranceUnemploymentCol.Expression = (Expression<Func<tInsurance, int>>)((inc) => UnemploymentInsuranceF(inc));
            insuranceUnemploymentFunc.AggregationExpression = (x) => x.Select(UnemploymentInsuranceF).Sum();

            // Loading waits for the Loaded event, so it starts after the window and its ViewModel
            // exist.
            Loaded += Form_Loaded;
            Instance = this;
        }

        #endregion Constructor

        private async void Form_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        /// <summary>
        /// Picks the period and then loads it. Explicit constructor arguments win over the current
        /// date.
        /// </summary>
        private async Task InitAsync()
        {
            //ایجاد سال و ماه جاری
            if (Year != null)
            {
                ViewModel.Year = Year.Value;
                ViewModel.Month = Month.Value;
            }
            else
            {
                // Year and month are Persian-calendar numbers, matching the Year and Month stored
                // on the insurance rows.
                PersianCalendar pc = new PersianCalendar();
                ViewModel.Year = pc.GetYear(DateTime.Now);
                //بیمه ماه قبل
                ViewModel.Month = pc.GetMonth(DateTime.Now) - 1;
                //اگر فروردین باشد اسفند سال قبل را نشان میدهیم
                if (ViewModel.Month == 0)
                {
                    ViewModel.Month = 12;
                    ViewModel.Year -= 1;
                }
            }

            await LoadData();
        }

        /// <summary>
        /// Rebuilds the context and loads persons, insurance rows with their sub rows, and active
        /// agreements for the selected period.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                // The id is taken before the context is replaced, so the same agreement can be
                // found again in the new context.
                int agreementId = ViewModel.Agreement == null ? 0 : ViewModel.Agreement.Id;
                ViewModel.Busy = true;
                //تعریف دیتابیس جدید و بارگزاری دراپ پرسنل و بیمه
                db = new WorkTimeDatabaseEntities();
                await db.tbl_Persons
                    .Where(x => x.CompanyId == User.CompanyId)
                    .LoadAsync();
                // The flags are filled only when the dictionary is null, so later reloads keep the
                // values from the first load.
                await Task.Run(() =>
                {
                    //اگر قبلا مشخص نشده است که بیمه تصادفی یا شوغل 3 درصدی را ذخیره میکنیم
                    if (HasUnemploymentInsurances == null)
                    {
                        HasUnemploymentInsurances = new Dictionary<int, bool>();
                        foreach (var item in db.tbl_Persons.Local)
                            HasUnemploymentInsurances.Add(item.pkID, item.HasUnemploymentInsurance);
                    }
                });

                // A lazy sequence over the loaded persons. The query below turns it into a list of
                // ids, so only this company's insurance rows are loaded.
                var ids = db.tbl_Persons.Local.Select(x => x.pkID);

                await db.tInsurance
                    .Where(x => x.Year == ViewModel.Year && x.Month == ViewModel.Month && ids.Contains(x.PersonId))
                    .Include(x => x.tSubInsurance)
                    .LoadAsync();

                // The grid is bound to Local, so rows added to or removed from db.tInsurance
                // elsewhere in this window show up in it.
                ViewModel.Insurances = db.tInsurance.Local;

                await db.tAgreements
                    .Where(x => x.IsActive && x.CompanyId == User.CompanyId)
                    .LoadAsync();

                cmbAgreements.ItemsSource = db.tAgreements.Local;
                // With no earlier choice, the agreement whose AgreementRow is "0" is chosen. If
                // there is none, Agreement becomes null.
                if (agreementId == 0)
                    ViewModel.Agreement = db.tAgreements.Local.FirstOrDefault(x => x.AgreementRow == "0");
                else
                    ViewModel.Agreement = db.tAgreements.Local.FirstOrDefault(x => x.Id == agreementId);

                ViewModel.Agreements = db.tAgreements.Local;

            }
            catch (Exception)
            {
                // Any failure while loading is reported as a connection error and closes the
                // window.
                DatabaseOperator.ConnectError(null, null);
                base.Close();
            }
            finally
            {
                // Runs on both success and failure, so callers that need the busy state after
                // LoadData must set it again, as BtnCalc does.
                ViewModel.Busy = false;
            }
        }

        #region Events

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Instance = null;
            Close();
        }

        /// <summary>
        /// Checks run in a fixed order: missing insured persons, where the user confirms each one;
        /// then, blocking, repeated persons, a repeated agreement within one person, negative sub
        /// row values, and a parent that differs from its sub row sums. Saving happens only if
        /// every check passes.
        /// </summary>
        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // Queried from the database, not from Local: active persons of the company whose
            // worker type is not WithoutInsurace.
            var insuredPersons = db.tbl_Persons
                .Where(x => x.CompanyId == User.CompanyId && x.IsActive && (InsuranceTypes)x.tbl_WorkerType.InsuranceType != InsuranceTypes.WithoutInsurace)
                .Select(x => new { x.pkID, x.FullName })
                .ToArray();
            var insurancePersonIds = ViewModel.Insurances
                .OrderBy(x => x.PersonId)
                .Select(x => x.PersonId)
                .ToArray();

            // An empty list returns silently, with no message and no save.
            if (insurancePersonIds.Length == 0)
                return;

            foreach (var person in insuredPersons)
            {
                // Asks once for each insured person without a row. Answering No stops the save;
                // Yes moves on to the next person.
                if (!insurancePersonIds.Contains(person.pkID)
                    && ModernDialog.ShowMessage(person.FullName + " در لیست بیمه وجود ندارد. آیا ادامه می\u200cدهید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            }

            // A person counts as repeated when more than one row has their PersonId.
            var duplicatePersonIds = ViewModel.Insurances
                .GroupBy(x => x.PersonId)
                .Where(x => x.Count() > 1)
                .Select(x => x.Key)
                .ToArray();
            var duplicatePersons = db.tbl_Persons
                .Where(x => duplicatePersonIds.Contains(x.pkID))
                .Select(x => new { x.FullName, x.pkID })
                .ToArray();

            if (duplicatePersonIds.Count() > 0)
            {
                var message = new StringBuilder("افراد زیر بیش از دوبار در لیست وارد شده اند:");
                message.AppendLine();
                foreach (var name in duplicatePersonIds)
                    message.AppendLine(duplicatePersons.First(x => x.pkID == name).FullName);
                Alert.Show(message.ToString(), "", this);
                return;
            }

            foreach (var insurance in ViewModel.Insurances)
            {
                decimal Benefit = 0, Mashmool = 0, Total = 0, WorkDays = 0, Spouse = 0, MonthWage = 0;

                // Two sub rows under the same AgreementId in one row stop the save.
                if (insurance.tSubInsurance.GroupBy(x => x.AgreementId).Where(x => x.Count() > 1).Count() > 0)
                {
                    Alert.Show("برای بیمه " + insurance.tbl_Persons.FullName + " ردیف پیمان تکرای داده شده است", "", this);
                    return;
                }

                foreach (var item in insurance.tSubInsurance)
                {
                    Benefit += item.Benefit;
                    Mashmool += item.Mashmool;
                    Total += item.Total;
                    WorkDays += item.WorkDays;
                    MonthWage += item.MonthWage;
                    Spouse += item.Spouse;

                    // The check runs after each sub row has been added to the running sums, and
                    // the first negative value stops the save.
                    if (item.Benefit < 0 || item.Mashmool < 0 || item.Total < 0 || item.WorkDays < 0 || item.MonthWage < 0 || item.Spouse < 0)
                    {
                        Alert.Show("یکی از مقادیر در ردیف پیمان '" + item.tAgreements.Desctiption + "' مربوط به بیمه '" + insurance.tbl_Persons.FullName + "' منفی است", "", this);
                        return;
                    }
                }

                string field = string.Empty;
                bool hasDifference = false;
                // The else-if chain reports only the first field that differs, in this order. For
                // example, sub rows with Mashmool 600 and 400 pass against a parent Mashmool of
                // 1000.
                if (Benefit != insurance.Benefit)
                {
                    hasDifference = true;
                    field = "مزایا";
                }
                else if (Mashmool != insurance.Mashmool)
                {
                    hasDifference = true;
                    field = "مشمول بیمه";
                }
                else if (Total != insurance.Total)
                {
                    hasDifference = true;
                    field = "جمع\u200cکل";
                }
                else if (WorkDays != insurance.WorkDays)
                {
                    hasDifference = true;
                    field = "روزهای کاری";
                }
                else if (Spouse != insurance.Spouse)
                {
                    hasDifference = true;
                    field = "حق همسر";
                }
                else if (MonthWage != insurance.MonthWage)
                {
                    hasDifference = true;
                    field = "حقوق ماهانه";
                }

                if (hasDifference)
                {
                    Alert.Show("'" + field + "' در بیمه " + insurance.tbl_Persons.FullName + " با جمع پیمان\u200cهای آن برابر نیست", "", this);
                    return;
                }
            }

            // If SaveDatabase returns false, the window stays open and keeps the edits.
            if (await DatabaseOperator.SaveDatabase(db))
            {
                DialogResult = true;
                Instance = null;
                Close();
            }
        }

        /// <summary>
        /// The button's CommandParameter decides the mode. "Exit" adds rows for people leaving,
        /// with ExitDate set to the period start; any other value adds rows by hand.
        /// </summary>
        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            bool isExit = (sender as Button).CommandParameter.ToString() == "Exit";
            var window = new GetFromExcel(db, isExit ? "ترک کار" : "افزودن دستی", false);
            if (window.ShowDialog() == true)
            {
                try
                {
                    // Only the start date is used, as the ExitDate in exit mode.
                    DatabaseOperator.GetStartEndDate(ViewModel.Year, ViewModel.Month, out DateTime start, out DateTime end);

                    foreach (var item in window.Persons)
                    {
                        // First throws when the chosen person is not among the loaded persons. The
                        // catch below shows the message, and rows added before that point stay in
                        // the context.
                        var person = db.tbl_Persons.Local.First(x => x.pkID == item.pkID);
                        var insurance = new tInsurance
                        {
                            Month = ViewModel.Month,
                            PersonId = item.pkID,
                            Year = ViewModel.Year,
                            EntranceDate = person.EntranceDate,
                            JobId = person.JobId
                        };
                        if (isExit)
                            insurance.ExitDate = start;
                        // Each new row gets one sub row with only its agreement set, so its
                        // amounts start at their defaults and are filled in the grid. In exit mode
                        // the sub row always uses the agreement whose AgreementRow is "0";
                        // otherwise it uses the selected agreement.
                        insurance.tSubInsurance.Add(new tSubInsurance
                        {
                            AgreementId = isExit ? db.tAgreements.Local.FirstOrDefault(x => x.AgreementRow == "0").Id :
                                ViewModel.Agreement.Id,  // پیمان پرداخت ترک کار باید اولی باشه 
                        });

                        db.tInsurance.Add(insurance);
                    }
                }
                catch (Exception ee)
                {
                    Alert.Show(ee.Message, "", this);
                }
            }
        }

        /// <summary>
        /// Makes the nested grid's Agreement column as wide as the first three columns of the main
        /// grid together.
        /// </summary>
        private void RadGridView_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as RadGridView).Columns["Agreement"].Width =
                grid.Columns[0].Width.DesiredValue + grid.Columns[1].Width.DesiredValue + grid.Columns[2].Width.DesiredValue;
        }

        /// <summary>
        /// Splits the parent row's amounts over this sub row in proportion to its work days. The
        /// sub row's own WorkDays is not changed.
        /// </summary>
        private void BtnFillByWorkDays_Click(object sender, RoutedEventArgs e)
        {
            var subInsuranceRow = (sender as Button).CommandParameter as tSubInsurance;
            var gridRow = (sender as FrameworkElement).ParentOfType<GridViewRow>();
            // The button sits in the sub row's grid row, which is itself nested inside the parent
            // insurance row.
            var insuranceRow = gridRow.ParentOfType<GridViewRow>();

            // Committing first puts a WorkDays value still being typed into the entity before it
            // is used.
            if (gridRow.CommitEdit())
            {
                tInsurance inc = (insuranceRow as GridViewRow).DataContext as tInsurance;
                // A zero day count, on the row or its parent, is skipped and leaves the row unchanged.
                if (subInsuranceRow.WorkDays > 0 && inc.WorkDays > 0)
                {
                    subInsuranceRow.Benefit = CalcRelation(inc.Benefit, subInsuranceRow, inc);
                    subInsuranceRow.Mashmool = CalcRelation(inc.Mashmool, subInsuranceRow, inc);
                    subInsuranceRow.Total = CalcRelation(inc.Total, subInsuranceRow, inc);

                    subInsuranceRow.Spouse = CalcRelation(inc.Spouse, subInsuranceRow, inc);
                    subInsuranceRow.MonthWage = CalcRelation(inc.MonthWage, subInsuranceRow, inc);
                }
            }
        }

        /// <summary>
        /// Multiplies before dividing, then rounds up. For example, 3000 × 10 / 31 = 967.74…, which
        /// gives 968. Because every share rounds up, shares can add up to more than the parent
        /// amount. Filling the last row with BtnFillByRemainder makes the total match exactly.
        /// </summary>
        decimal CalcRelation(decimal value, tSubInsurance subInsurance, tInsurance insurance)
        {
            return Math.Ceiling(value * subInsurance.WorkDays / insurance.WorkDays);
        }

        /// <summary>
        /// Sets this sub row to the parent's amounts minus the sum of all the other sub rows,
        /// WorkDays included, so the sums check at save passes for this row.
        /// </summary>
        private void BtnFillByRemainder_Click(object sender, RoutedEventArgs e)
        {
            var subInsuranceRow = (sender as Button).CommandParameter as tSubInsurance;
            var gridControl = (sender as FrameworkElement).ParentOfType<RadGridView>();
            var insuranceRow = gridControl.ParentOfType<GridViewRow>();
            // Commits edits across the whole nested grid, so values typed into sibling rows count
            // in the sums.
            if (gridControl.CommitEdit())
            {
                tInsurance inc = (insuranceRow as GridViewRow).DataContext as tInsurance;

                decimal Benefit = 0, Mashmool = 0, Total = 0, WorkDays = 0, Spouse = 0, MonthWage = 0;
                foreach (var item in inc.tSubInsurance)
                {
                    // Rows are compared by reference, so only the clicked sub row is left out of
                    // the sums.
                    if (item != subInsuranceRow)
                    {
                        Benefit += item.Benefit;
                        Mashmool += item.Mashmool;
                        Total += item.Total;
                        WorkDays += item.WorkDays;

                        Spouse += item.Spouse;
                        MonthWage += item.MonthWage;
                    }
                }
                // For example, a parent Total of 5000 with other rows totalling 3200 gives 1800.
                // If the other rows already exceed the parent, the result is negative, and saving
                // then stops at the negative check.
                subInsuranceRow.Benefit = inc.Benefit - Benefit;
                subInsuranceRow.Mashmool = inc.Mashmool - Mashmool;
                subInsuranceRow.Total = inc.Total - Total;
                subInsuranceRow.WorkDays = inc.WorkDays - WorkDays;
                subInsuranceRow.MonthWage = inc.MonthWage - MonthWage;

                subInsuranceRow.Spouse = inc.Spouse - Spouse;
            }
        }

        /// <summary>
        /// Sub rows are removed from the context. A parent row that still has sub rows cancels the
        /// deletion.
        /// </summary>
        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                e.Cancel = true;
                return;
            }

            foreach (var item in e.Items)
            {
                if (item is tSubInsurance subRow)
                {
                    try
                    {
                        db.tSubInsurance.Remove(subRow);
                    }
                    catch { }

                }
                else if (item is tInsurance insurance)
                {
                    if (insurance.tSubInsurance.Count > 0)
                    {
                        Alert.Show("ابتدا باید زیر منجموعه\u200cها را حذف کنید", "", this);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the period's insurance rows from salary records. Unsaved edits are lost because
        /// LoadData creates a fresh context first.
        /// </summary>
        private async void BtnCalc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadData();
                // Set again because LoadData clears Busy in its finally block.
                ViewModel.Busy = true;
                var ids = db.tbl_Persons.Local.Select(x => x.pkID);
                var salaries = await db.tbl_Salaries
                    .Where(x => x.Year == ViewModel.Year && x.Month == ViewModel.Month && ids.Contains(x.fkPerson))
                    .ToListAsync();

                var usersMinDailyWage = await db.tPartTimePersonsMinWage.Where(x => x.Year == ViewModel.Year).ToListAsync();

                if (salaries.Count == 0)
                {
                    Alert.Show("فیش حقوقی برای این ماه یافت نشد", "", this);
                    // Reloads so the grid reflects the fresh context even though nothing was
                    // generated.
                    await LoadData();
                }
                else
                {
                    var insurances = new List<tInsurance>();
                    // Existing rows for the period and these persons are marked for deletion, and
                    // one new row is built per salary whose type is not WithoutInsurace. All of
                    // this stays in the context until OK saves it.
                    await Task.Run(() =>
                    {
                        //Delete previous generated insurance
                        db.tInsurance.RemoveRange(db.tInsurance
                            .Where(x => x.Year == ViewModel.Year && x.Month == ViewModel.Month && ids.Contains(x.PersonId))
                            .AsEnumerable());

                        foreach (var salary in salaries)
                        {
                            var insType = (InsuranceTypes)salary.InsuranceType;
                            var KarSaati = salary.KarSaati;

                            List<tbl_Holidays> holidays = salary.HolidaysOfMonth(db, salary.PersonStartWork);
                            if (insType != InsuranceTypes.WithoutInsurace)
                            {
                                // WorkDays rounds up, so 29.5 days becomes 30. Mashmool is copied
                                // from MashmoolBimeh and is the base for all the amounts below.
                                var inc = new tInsurance
                                {
                                    Mashmool = Convert.ToDecimal(salary.MashmoolBimeh),
                                    Year = ViewModel.Year,
                                    Month = ViewModel.Month,
                                    EntranceDate = salary.PersonEntranceDate.Value,
                                    ExitDate = salary.PersonExitDate,
                                    PersonId = salary.fkPerson,
                                    WorkDays = (decimal)Math.Ceiling(salary.WorkDays),
                                    JobId = salary.PersonJobId,
                                    Spouse = (decimal)salary.Spouse,
                                    Sanavat = (decimal)salary.Sanavat
                                };
                                // May be null when the person has no minimum-wage record for the
                                // year. That null is passed straight to CalcInsuranceDailyWage.
                                var personMinWage = usersMinDailyWage.FirstOrDefault(x => x.PersonId == salary.fkPerson);
                                inc.DailyWage = salary.CalcInsuranceDailyWage(personMinWage);

                                // With KarSaati set, every insurance type starts from Mashmool
                                // plus the additions. Fix also replaces Spouse and Sanavat with
                                // their Fix values and adds FixAelemandi; Variable adds Aelemandi.
                                if (KarSaati)
                                {
                                    inc.Total = inc.Mashmool
                                        + Convert.ToDecimal(salary.Mission)
                                        + Convert.ToDecimal(salary.MissionCosts)
                                        + Convert.ToDecimal(salary.BuyLeaves)
                                        + Convert.ToDecimal(salary.CarCostPerKilometer * salary.CarKilometer)
                                        + Convert.ToDecimal(salary.Eidy)
                                        + Convert.ToDecimal(salary.OtherAdds)
                                        + Convert.ToDecimal(salary.Reward)
                                        + Convert.ToDecimal(salary.Karaneh);
                                    switch (insType)
                                    {
                                        case InsuranceTypes.Fix:
                                            inc.Spouse = Convert.ToDecimal(salary.FixSpouse);
                                            inc.Sanavat = Convert.ToDecimal(salary.FixSanavat);
                                            inc.Total += Convert.ToDecimal(salary.FixAelemandi);
                                            break;
                                        case InsuranceTypes.Variable:
                                            inc.Total += Convert.ToDecimal(salary.Aelemandi);
                                            break;

                                    }
                                }
                                else
                                {
                                    // Without KarSaati, Fix sums Mashmool and the additions
                                    // including Aelemandi, and Variable takes the result of
                                    // CalcAdds. A type matched by neither case keeps Total at its
                                    // default.
                                    switch (insType)
                                    {
                                        case InsuranceTypes.Fix:
                                            inc.Total = inc.Mashmool
                                        + Convert.ToDecimal(salary.Mission)
                                        + Convert.ToDecimal(salary.MissionCosts)
                                        + Convert.ToDecimal(salary.BuyLeaves)
                                        + Convert.ToDecimal(salary.CarCostPerKilometer * salary.CarKilometer)
                                        + Convert.ToDecimal(salary.Eidy)
                                        + Convert.ToDecimal(salary.OtherAdds)
                                        + Convert.ToDecimal(salary.Reward)
                                        + Convert.ToDecimal(salary.Aelemandi)
                                        + Convert.ToDecimal(salary.Karaneh);
                                            break;
                                        case InsuranceTypes.Variable:
                                            inc.Total = Convert.ToDecimal(
                                       salary.CalcAdds(out int Tools, out int Clothing, out int Food, out int family,
                                       out int housing));
                                            break;
                                    }
                                }
                                // BuyLeaves and Eidy come off after the sums. For example,
                                // Mashmool 10,000 with Mission 500, BuyLeaves 300 and Eidy 200
                                // gives 11,000, then 10,500.
                                inc.Total -= Convert.ToDecimal(salary.BuyLeaves + salary.Eidy);
                                //حقوق ماهانه=(مزد روزانه+حق سنوات)*روزهای کاری
                                inc.MonthWage = (inc.DailyWage + inc.Sanavat) * inc.WorkDays;
                                // Never negative. For example, DailyWage 300, Sanavat 20 and 30
                                // days give a MonthWage of 9600, so a Mashmool of 10,000 gives a
                                // Benefit of 400.
                                inc.Benefit = Math.Max(inc.Mashmool - inc.MonthWage, 0);
                                //اگر مشمول حداکثر باشد
                                if (Convert.ToDecimal(SalaryExtensions.MaxMonthWage(Convert.ToDouble(inc.WorkDays))) == inc.Mashmool)
                                {
                                    // MonthWage and Benefit were computed above with the original
                                    // Sanavat, so this zeroing does not change them.
                                    inc.Spouse = 0;
                                    inc.Sanavat = 0;
                                }

                                // One sub row holds the whole amounts under the selected
                                // agreement, so the sums check at save matches the parent.
                                inc.tSubInsurance.Add(new tSubInsurance
                                {
                                    AgreementId = ViewModel.Agreement.Id,
                                    WorkDays = inc.WorkDays,
                                    Benefit = inc.Benefit,
                                    Mashmool = inc.Mashmool,
                                    Total = inc.Total,
                                    Spouse = inc.Spouse,
                                    MonthWage = inc.MonthWage
                                });

                                insurances.Add(inc);
                            }
                        }
                    });
                    // Added after the background work finishes, which puts the new rows into the
                    // bound Local collection.
                    db.tInsurance.AddRange(insurances);
                }

            }
            catch
            {
                // Any failure is shown as a connection error. Unlike LoadData's error path, the
                // window stays open.
                DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                ViewModel.Busy = false;
            }
        }

        #endregion Events

    }
}
