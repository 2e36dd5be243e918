/*
 * Loads two purchase VAT reports for the signed-in user's company over a chosen date range, one
 * with the brokerage flag set and one without, and exposes them for binding. Changing either date
 * empties both result lists, so the rows shown belong to the current range only after FillData
 * runs again. FillData sets Waiting around the work, runs the queries on a worker thread and sends
 * any failure to DatabaseOperator.ConnectError.
 */
using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class BuyVATViewModel : ViewModelBase
    {
        bool _Waiting;

        public bool Waiting
        {
            get => _Waiting;
            set
            {
                if (_Waiting == value)
                    return;
                SetProperty(ref _Waiting, value);
            }
        }


        DateTime _FromDate = DateTime.Now;
        DateTime _ToDate = DateTime.Now;
        public DateTime FromDate
        {
            get => _FromDate;
            set
            {
                if (object.Equals(_FromDate, value))
                    return;
                if (DateOperator.IsEqual(value, _FromDate))
                    return;
                _FromDate = value;
                OnPropertyChanged("FromDate");
                // Both lists are replaced with empty lists rather than null, so bound views show
                // no rows for a range that has not been loaded yet.
                BuyVATsHasBrokerage = new List<BuyVATReport_Result>();
                BuyVATsNoBrokerage = new List<BuyVATReport_Result>();

            }
        }
        public DateTime ToDate
        {
            get => _ToDate;
            set
            {
                if (object.Equals(_ToDate, value))
                    return;
                if (DateOperator.IsEqual(value, _ToDate))
                    return;
                _ToDate = value;
                OnPropertyChanged("ToDate");
                BuyVATsHasBrokerage = new List<BuyVATReport_Result>();
                BuyVATsNoBrokerage = new List<BuyVATReport_Result>();
            }
        }
        IEnumerable<BuyVATReport_Result> _BuyVATsHasBrokerage;
        public IEnumerable<BuyVATReport_Result> BuyVATsHasBrokerage
        {
            get => _BuyVATsHasBrokerage;
            set
            {
                if (object.Equals(_BuyVATsHasBrokerage, value))
                    return;
                SetProperty(ref _BuyVATsHasBrokerage, value);
            }
        }
        IEnumerable<BuyVATReport_Result> _BuyVATsNoBrokerage;
        public IEnumerable<BuyVATReport_Result> BuyVATsNoBrokerage
        {
            get => _BuyVATsNoBrokerage;
            set
            {
                if (object.Equals(_BuyVATsNoBrokerage, value))
                    return;
                SetProperty(ref _BuyVATsNoBrokerage, value);
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                await Task.Run(() =>
                {
                    var db = new DatabaseEntities();

                    // The dates are normalized before the reports are assigned because each date
                    // setter clears both lists, and reversing the order would wipe the fresh
                    // results. Example: a FromDate of 14:30 becomes 00:00:00 and a ToDate of 09:10
                    // becomes 23:59:59 of the same day, so both whole days are covered.
                    FromDate = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 0, 0, 0);
                    ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);

                    // The boolean picks the brokerage variant, and results are sorted by
                    // CustomerNo ascending. ToList runs the report here on the worker thread, not
                    // later on the UI thread.
                    BuyVATsHasBrokerage = db.BuyVATReport(FromDate, ToDate, true, User.CompanyId).OrderBy(x => x.CustomerNo).ToList();
                    BuyVATsNoBrokerage = db.BuyVATReport(FromDate, ToDate, false, User.CompanyId).OrderBy(x => x.CustomerNo).ToList();
                });
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                Waiting = false;
            }
        }

    }
}
