/*
 * Produces the sales VAT report for the current company over a date range. Changing FromDate or
 * ToDate clears the current report. FillData widens the range to whole days and runs SellVATReport
 * twice, once for ordinary invoices and once for return invoices. It negates the money columns of
 * the returns and publishes both parts as one list.
 */
#pragma warning disable 1591

using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class SellVATViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        #region field

        DatabaseEntities _Database;
        bool _Waiting;

        /// <summary>
        /// Both bounds start at the moment the view model is created and keep that time of day
        /// until FillData trims them.
        /// </summary>
        DateTime _FromDate = DateTime.Now;
        DateTime _ToDate = DateTime.Now;

        IEnumerable<SellVATReport_Result> _SellVATs;

        #endregion

        #region Properties

        public DatabaseEntities Database
        {
            get { return _Database; }
            set
            {
                if (object.Equals(_Database, value))
                    return;
                _Database = value;
                OnPropertyChanged("Database");
            }
        }
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return;
                _Waiting = value;
                OnPropertyChanged("Waiting");
            }
        }

        /// <summary>
        /// تاریخ شروع دریافت
        /// </summary>
        public DateTime FromDate
        {
            get { return _FromDate; }
            set
            {
                // An exact match returns early; otherwise DateOperator.IsEqual decides. Only when
                // it reports a difference is the value stored, announced and the report cleared,
                // so a stale report never sits beside a new range.
                if (DateTime.Equals(_FromDate, value))
                    return;
                if (!DateOperator.IsEqual(value, _FromDate))
                {
                    _FromDate = value;
                    OnPropertyChanged("FromDate");
                    SellVATs = new List<SellVATReport_Result>();
                }
             
            }
        }
        /// <summary>
        /// تاریخ پایان دریافت
        /// </summary>
        public DateTime ToDate
        {
            get { return _ToDate; }
            set
            {
                if (DateTime.Equals(_ToDate, value))
                    return;
                if (!DateOperator.IsEqual(value, _ToDate))
                {
                    _ToDate = value;
                    OnPropertyChanged("ToDate");
                    SellVATs = new List<SellVATReport_Result>();
                }
            }
        }


        /// <summary>
        /// فهرست فاکتورهای دریافتی
        /// </summary>
        public IEnumerable<SellVATReport_Result> SellVATs
        {
            get { return _SellVATs; }
            set
            {
                if (object.Equals(_SellVATs, value))
                    return;
                _SellVATs = value;
                OnPropertyChanged("SellVATs");

            }
        }
        #endregion

        #region Methods
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                Database = new DatabaseEntities();
                // These assignments go through the setters, so a change they cause can clear
                // SellVATs before the new result is assigned below. Example: a ToDate at 14:30
                // becomes 23:59:59 of the same day, so that whole day falls inside the range.
                FromDate = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 0, 0, 0);
                ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);

                var nonReturns = await Database.SellVATReport(FromDate, ToDate, false, User.CompanyId).OrderBy(x => x.CustomerNo)
                    .AsNoTracking()
                    .ToListAsync();

                var returns = await Database.SellVATReport(FromDate, ToDate, true, User.CompanyId).OrderBy(x => x.CustomerNo)
                   .AsNoTracking()
                   .ToListAsync();

                // Returns are negated so that summing the combined list gives net figures; a
                // return with Tax 90 contributes -90.
                returns.ForEach(x => {
                    x.Total = -x.Total;
                    x.Discount = -x.Discount;
                    x.BeforeTaxTotal = -x.BeforeTaxTotal;
                    x.Tax = -x.Tax;
                    x.Toll = -x.Toll;
                    x.TotalAfterTax = -x.TotalAfterTax;
                });

                // Returns are appended after ordinary invoices, and each part is sorted by
                // CustomerNo on its own, so the combined list is not in a single CustomerNo order.
                nonReturns.AddRange(returns);

                SellVATs = nonReturns;

         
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
        #endregion
    }
}
