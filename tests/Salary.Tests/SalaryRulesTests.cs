extern alias program;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using program::Salary.Classes.Salaries;
using Xunit;

namespace Salary.Tests
{
    using Calculator = program::Salary.Models.SalaryCalculator;
    using Company = program::Salary.tCompany;
    using Config = program::Salary.tConfigs;
    using Holiday = program::Salary.tbl_Holidays;
    using MinWage = program::Salary.tPartTimePersonsMinWage;
    using Presence = program::Salary.tbl_Presences;
    using ProgramUser = program::Salary.Classes.User;
    using SalaryRow = program::Salary.tbl_Salaries;
    using WorkerType = program::Salary.tbl_WorkerType;
    using WorkTimeDb = program::Salary.WorkTimeDatabaseEntities;

    /// <summary>
    /// The payroll rules of SalaryExtensions and SalaryCalculator, called as the program calls
    /// them; the company and its minimum daily wage come from in-memory rows.
    /// </summary>
    public class SalaryRulesTests
    {
        private const int MinDailyWage = 1_000_000;
        private static readonly PersianCalendar Persian = new PersianCalendar();

        private static WorkTimeDb SignIn(params Holiday[] holidays)
        {
            ProgramUser.CurrentCompany = new Company { Id = 2 };
            // Made without its constructor: Entity Framework would read every type of the program
            // assembly (in the constructor, and again to load the model for Local or Attach), which
            // Mono cannot load (WPF), and its queries would go to SQL Server; so the context only
            // carries in-memory sets.
            var db = (WorkTimeDb)FormatterServices.GetUninitializedObject(typeof(WorkTimeDb));
            db.tbl_Holidays = new Rows<Holiday>(holidays);
            db.tConfigs = new Rows<Config>(
                new Config { CompanyId = 3, Item = "MinDailyWage", Value = 5 },
                new Config { CompanyId = 2, Item = "MissionCost1", Value = 7 },
                new Config { CompanyId = 2, Item = "MinDailyWage", Value = MinDailyWage });
            ProgramUser.SetMinDailyWageFromDb(db, ProgramUser.CompanyId).Wait();
            return db;
        }

        [Fact]
        public void CalcAdds_sums_every_addition_once()
        {
            var salary = new SalaryRow
            {
                WorkDays = 30, DailyWage = 100_000, Sanavat = 10_000, OverTimeHours = 10, OvertimeWage = 50_000,
                JomeKariHours = 4, JomeKaryWage = 60_000, Mission = 70_000, MissionCosts = 11, Bon = 1, BuyLeaves = 2,
                CarCostPerKilometer = 3, CarKilometer = 100, Eidy = 4, House = 5, OtherAdds = 6, Reward = 7,
                Transportation = 8, Aelemandi = 9, Spouse = 10, Benefit = 20, MealAllowance = 30, Karaneh = 40,
            };

            var total = salary.CalcAdds(out var hoghogh, out var sanavat, out var ezafekar, out var mission, out var jomeKari);

            Assert.Equal((3_000_000, 300_000, 500_000, 70_000, 240_000), (hoghogh, sanavat, ezafekar, mission, jomeKari));
            Assert.Equal(3_000_000 + 300_000 + 500_000 + 70_000 + 240_000 + 453, total);
        }

        [Fact]
        public void Net_pay_takes_off_the_loan_and_the_penalty()
        {
            // The salary form's net pay, CalcAdds less CalcDecs; its view model cannot run here, as
            // its error path takes a WPF control.
            var salary = new SalaryRow { WorkDays = 30, DailyWage = 100_000, Insurance = 210_000, Loan = 500_000, JarimehTaakhir = 40_000 };

            Assert.Equal(2_250_000, salary.CalcAdds(out _, out _, out _, out _, out _) - salary.CalcDecs());
        }

        [Fact]
        public void Insurance_daily_wage_follows_the_insurance_type()
        {
            SignIn();
            SalaryRow Row(InsuranceTypes type, bool karSaati = false) => new SalaryRow
            {
                InsuranceType = (int)type, KarSaati = karSaati, Insurance = 2_500_000, DailyWage = 9_000_000, OvertimeWage = 200_000,
            };

            Assert.Equal(0m, Row(InsuranceTypes.WithoutInsurace).CalcInsuranceDailyWage(null));
            Assert.Equal(2_500_000m, Row(InsuranceTypes.Fix).CalcInsuranceDailyWage(null));
            // Monthly staff: the daily wage, capped at 7 minimum daily wages.
            Assert.Equal(7m * MinDailyWage, Row(InsuranceTypes.Variable).CalcInsuranceDailyWage(null));
            // Hourly staff: 4 hours of overtime wage, raised to the person's own minimum if one is
            // set, else to the company's.
            Assert.Equal(MinDailyWage, Row(InsuranceTypes.Variable, true).CalcInsuranceDailyWage(null));
            Assert.Equal(800_000m, Row(InsuranceTypes.Variable, true).CalcInsuranceDailyWage(new MinWage { MinInsuranceDailyWage = 500_000 }));
        }

        [Fact]
        public void HolidaysOfMonth_keeps_the_company_days_of_the_month_from_the_start_of_work()
        {
            DateTime Day(int month, int day) => new DateTime(1403, month, day, Persian);
            var db = SignIn(
                new Holiday { CompanyId = 2, Date = Day(1, 31) },
                new Holiday { CompanyId = 2, Date = Day(2, 1) },
                new Holiday { CompanyId = 2, Date = Day(1, 2) },
                new Holiday { CompanyId = 3, Date = Day(1, 13) },
                new Holiday { CompanyId = 2, Date = Day(1, 13) },
                new Holiday { CompanyId = 2, Date = Day(1, 1) });
            var salary = new SalaryRow { Year = 1403, Month = 1 };

            Assert.Equal(new[] { Day(1, 1), Day(1, 2), Day(1, 13), Day(1, 31) }, salary.HolidaysOfMonth(db, null).Select(x => x.Date));
            Assert.Equal(new[] { Day(1, 13), Day(1, 31) }, salary.HolidaysOfMonth(db, Day(1, 10)).Select(x => x.Date));
        }

        [Fact]
        public void Mission_wage_is_a_day_or_an_hour_of_pay()
        {
            var workerType = new WorkerType { DailyWage = 1_000_000, BON = 2_000_000, HOUSE = 3_000_000, Spouse = 500_000, Benefit = 4_567_890, OvertimeWage = 100_000 };

            // Monthly staff: the month's package over 30 days, or 30 % of it over 176 hours.
            Assert.Equal(40_067_890 / 30, SalaryExtensions.MissionWage(false, workerType, true));
            Assert.Equal((int)(40_067_890 / 176.0 * 0.3f), SalaryExtensions.MissionWage(false, workerType, false));
            // Hourly staff: benefit over 150 in whole thousands plus the overtime wage, for 5
            // hours a day or 30 % an hour.
            Assert.Equal(650_000, SalaryExtensions.MissionWage(true, workerType, true));
            Assert.Equal(39_000, SalaryExtensions.MissionWage(true, workerType, false));
        }

        [Fact]
        public void CalculateMission_adds_up_the_leave_of_every_run()
        {
            var missions = new List<Presence>();
            foreach (var day in new[] { 1, 2, 3, 8, 9, 10, 11, 12, 13, 14 })
                missions.Add(new Presence { Date = new DateTime(2024, 1, day), EntranceTime = TimeSpan.FromHours(8), ExitTime = TimeSpan.FromHours(16) });
            var holidays = new List<Holiday> { new Holiday { Date = new DateTime(2024, 1, 2) } };

            var result = SalaryExtensions.CalculateMission(missions, holidays, false);

            Assert.Equal(10, result.MissionDays);
            // The holiday of the first run and Friday 12 January in the second.
            Assert.Equal(2, result.WorkDaysInHolidays);
            // 3 days of the first run, and 7 = 6 + 1 of the second: one leave day and 3 + 1.
            Assert.Equal(1, result.EncouragementLeaveDays);
            Assert.Equal(4, result.EncouragementLeaveHours);
        }

        [Fact]
        public void CalculateHours_counts_whole_minutes_and_never_below_zero()
        {
            Assert.Equal(81 / 60.0, Calculator.CalculateHours(new TimeSpan(8, 0, 0), new TimeSpan(9, 20, 40)), 10);
            Assert.Equal(0, Calculator.CalculateHours(new TimeSpan(9, 0, 0), new TimeSpan(8, 0, 0)));
        }
    }
}
