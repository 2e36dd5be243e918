using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Salary
{
    public class vSalaryList : INotifyPropertyChanged
    {
        private int personId;
        private int personalNumber;
        private string fullName;
        private int year;
        private string month;
        private long? additions;
        private long? deductions;
        private long? total;
        private string mobile;
        private string bankAccount;
        private int monthNo;
        private int companyId;
        private bool isApproved;
        private System.Guid? fileName;
        public event PropertyChangedEventHandler PropertyChanged;

        public void AddPropertyChangedInstance(PropertyChangedEventHandler func,bool isAdd)
        {
            if(isAdd)
            {
                this.PropertyChanged += func;
            }
            else
            {
                this.PropertyChanged -= func;

            }
        }


        public int PersonId
        {
            get
            {
                return this.personId;
            }

            set
            {
                if (this.personId == value)
                {
                    return;
                }

                this.personId = value;
                this.OnPropertyChanged();
            }
        }

        public int PersonalNumber
        {
            get
            {
                return this.personalNumber;
            }

            set
            {
                if (this.personalNumber == value)
                {
                    return;
                }

                this.personalNumber = value;
                this.OnPropertyChanged();
            }
        }

        public string FullName
        {
            get
            {
                return this.fullName;
            }

            set
            {
                if (string.Equals(this.fullName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.fullName = value;
                this.OnPropertyChanged();
            }
        }

        public int Year
        {
            get
            {
                return this.year;
            }

            set
            {
                if (this.year == value)
                {
                    return;
                }

                this.year = value;
                this.OnPropertyChanged();
            }
        }

        public string Month
        {
            get
            {
                return this.month;
            }

            set
            {
                if (string.Equals(this.month, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.month = value;
                this.OnPropertyChanged();
            }
        }

        public long? Additions
        {
            get
            {
                return this.additions;
            }

            set
            {
                if (this.additions == value)
                {
                    return;
                }

                this.additions = value;
                this.OnPropertyChanged();
            }
        }

        public long? Deductions
        {
            get
            {
                return this.deductions;
            }

            set
            {
                if (this.deductions == value)
                {
                    return;
                }

                this.deductions = value;
                this.OnPropertyChanged();
            }
        }

        public long? Total
        {
            get
            {
                return this.total;
            }

            set
            {
                if (this.total == value)
                {
                    return;
                }

                this.total = value;
                this.OnPropertyChanged();
            }
        }

        public string Mobile
        {
            get
            {
                return this.mobile;
            }

            set
            {
                if (string.Equals(this.mobile, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.mobile = value;
                this.OnPropertyChanged();
            }
        }

        public string BankAccount
        {
            get
            {
                return this.bankAccount;
            }

            set
            {
                if (string.Equals(this.bankAccount, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.bankAccount = value;
                this.OnPropertyChanged();
            }
        }

        public int MonthNo
        {
            get
            {
                return this.monthNo;
            }

            set
            {
                if (this.monthNo == value)
                {
                    return;
                }

                this.monthNo = value;
                this.OnPropertyChanged();
            }
        }

        public int CompanyId
        {
            get
            {
                return this.companyId;
            }

            set
            {
                if (this.companyId == value)
                {
                    return;
                }

                this.companyId = value;
                this.OnPropertyChanged();
            }
        }

        public bool IsApproved
        {
            get
            {
                return this.isApproved;
            }

            set
            {
                if (this.isApproved == value)
                {
                    return;
                }

                this.isApproved = value;
                this.OnPropertyChanged();
            }
        }

        public System.Guid? FileName
        {
            get
            {
                return this.fileName;
            }

            set
            {
                if (this.fileName == value)
                {
                    return;
                }

                this.fileName = value;
                this.OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        [System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, eventArgs);
            }
        }
    }
}
