/*
 * A row tied to a tInsurance through InsuranceId and to a tAgreements through AgreementId. It
 * holds work days, benefit, Mashmool, total, spouse and month-wage amounts plus three nullable
 * contribution amounts. Each setter returns early when the value equals its backing field, and
 * otherwise stores it and raises PropertyChanged with the property name. Listeners added through
 * AddPropertyChangedInstance therefore see only real changes. Unlike tInsurance it declares no
 * constructor and no collection, so both navigations start null.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Salary
{
    public class tSubInsurance : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null-safe: with no subscribers nothing happens. Being virtual, it lets a subclass
        /// override it to observe every change.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        /// <summary>
        /// True subscribes func and false unsubscribes it. Subscribing twice means two calls per
        /// change and two removals to clear.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
                PropertyChanged += func;
            else
                PropertyChanged -= func;
        }



        public int Id
        {
            get { return _id; }
            set
            {

                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }



        /// <summary>
        /// InsuranceId and the tInsurance navigation are stored separately. Assigning one does not
        /// update the other within this class, and the same holds for AgreementId and tAgreements.
        /// </summary>
        public int InsuranceId
        {
            get { return _insuranceId; }
            set
            {

                if (_insuranceId == value)
                    return;
                _insuranceId = value;
                OnPropertyChanged(nameof(InsuranceId));
            }
        }



        public int AgreementId
        {
            get { return _agreementId; }
            set
            {

                if (_agreementId == value)
                    return;
                _agreementId = value;
                OnPropertyChanged(nameof(AgreementId));
            }
        }



        public decimal WorkDays
        {
            get { return _workDays; }
            set
            {

                // Equality is by numeric value, so setting 2.50 over 2.5 counts as no change and
                // the old scale is kept.
                if (decimal.Equals(_workDays, value))
                    return;
                _workDays = value;
                OnPropertyChanged(nameof(WorkDays));
            }
        }



        public decimal Benefit
        {
            get { return _benefit; }
            set
            {

                if (decimal.Equals(_benefit, value))
                    return;
                _benefit = value;
                OnPropertyChanged(nameof(Benefit));
            }
        }



        public decimal Mashmool
        {
            get { return _mashmool; }
            set
            {

                if (decimal.Equals(_mashmool, value))
                    return;
                _mashmool = value;
                OnPropertyChanged(nameof(Mashmool));
            }
        }



        public decimal Total
        {
            get { return _total; }
            set
            {

                if (decimal.Equals(_total, value))
                    return;
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }



        public decimal? EmployeeInsurance
        {
            get { return _employeeInsurance; }
            set
            {

                // Nullable.Equals makes null over null a no-op but 0 over null a change, so a
                // cleared contribution and a zero contribution stay distinguishable.
                if (Nullable.Equals(_employeeInsurance, value))
                    return;
                _employeeInsurance = value;
                OnPropertyChanged(nameof(EmployeeInsurance));
            }
        }



        public decimal? EmployerInsurance
        {
            get { return _employerInsurance; }
            set
            {

                if (Nullable.Equals(_employerInsurance, value))
                    return;
                _employerInsurance = value;
                OnPropertyChanged(nameof(EmployerInsurance));
            }
        }



        public decimal? UnemploymentInsurance
        {
            get { return _unemploymentInsurance; }
            set
            {

                if (Nullable.Equals(_unemploymentInsurance, value))
                    return;
                _unemploymentInsurance = value;
                OnPropertyChanged(nameof(UnemploymentInsurance));
            }
        }



        public decimal Spouse
        {
            get { return _spouse; }
            set
            {

                if (decimal.Equals(_spouse, value))
                    return;
                _spouse = value;
                OnPropertyChanged(nameof(Spouse));
            }
        }



        /// <summary>
        /// None of these amounts is computed from another. Each is stored exactly as assigned.
        /// </summary>
        public decimal MonthWage
        {
            get { return _monthWage; }
            set
            {

                if (decimal.Equals(_monthWage, value))
                    return;
                _monthWage = value;
                OnPropertyChanged(nameof(MonthWage));
            }
        }



        public byte[] RowVersion
        {
            get { return _rowVersion; }
            set
            {

                // The array comparison is by reference: the same instance returns early, while a
                // new array with equal contents raises the event.
                if (Equals(_rowVersion, value))
                    return;
                _rowVersion = value;
                OnPropertyChanged(nameof(RowVersion));
            }
        }



        public virtual tAgreements tAgreements
        {
            get { return _tAgreements; }
            set
            {

                // object.Equals returns early for the same instance or two nulls, and otherwise
                // defers to tAgreements' own Equals.
                if (Equals(_tAgreements, value))
                    return;
                _tAgreements = value;
                OnPropertyChanged(nameof(tAgreements));
            }
        }



        public virtual tInsurance tInsurance
        {
            get { return _tInsurance; }
            set
            {

                // tInsurance does not override Equals, so this is a reference comparison. Only the
                // same instance, or null over null, returns early.
                if (Equals(_tInsurance, value))
                    return;
                _tInsurance = value;
                OnPropertyChanged(nameof(tInsurance));
            }
        }




        /// <summary>
        /// No field is initialized, so a new row starts with zero amounts, and with null
        /// contributions, RowVersion and navigations.
        /// </summary>
        private int _id;
        private int _insuranceId;
        private int _agreementId;
        private decimal _workDays;
        private decimal _benefit;
        private decimal _mashmool;
        private decimal _total;
        private decimal? _employeeInsurance;
        private decimal? _employerInsurance;
        private decimal? _unemploymentInsurance;
        private decimal _spouse;
        private decimal _monthWage;
        private byte[] _rowVersion;
        private tAgreements _tAgreements;
        private tInsurance _tInsurance;




    }
}
