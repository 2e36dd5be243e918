/*
 * Builds serial codes for components. Encode derives a single code from a Persian-calendar date, a
 * count and the component type, while GroupEncode asks Serials.Make for a batch from the selected
 * component's prefix and a count. The constructor fills a fixed list of three components and
 * selects the first, so both methods can read SelectedComponent straight after construction.
 * Results go back into Encoded and GroupEncoded, whose setters notify the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;

namespace Salary.ViewModels.SerialEncoder
{
    class SerialEncoderViewModel : NotifyPropertyChanged
    {
        bool isActive = false;
        public bool Waiting
        {
            set
            {
                if (isActive == value) 
                    return;
                isActive = value;
                OnPropertyChanged(nameof(Waiting));
            }
            get { return isActive; }
        }

        private ObservableCollection<string> _GroupEncoded;
        /// <summary>
        /// Starts at 1; this is the count passed to Serials.Make by GroupEncode.
        /// </summary>
        private int _GroupEncodeNo = 1;
        private List<Components> _Components;
        private Components _SelectedComponent;
        private DateTime _Date;
        private int _NoComponent;
        private string _Encoded;

        public SerialEncoderViewModel()
        {
            Date = DateTime.Now;
            Components = new List<Components>();
            Components.Add(new Components()
            {
                ComponentName = "کیس",
                ComponentType = ComponentTypes.Case,
                Prefix = '9'
            });
            Components.Add(new Components()
            {
                ComponentName = "پمپ",
                ComponentType = ComponentTypes.Pump,
                Prefix = '8'
            });
            Components.Add(new Components()
            {
                ComponentName = "هد",
                ComponentType = ComponentTypes.Head,
                Prefix = '7'
            });

            // Selecting the first entry keeps SelectedComponent non-null, which Encode and
            // GroupEncode dereference without checking.
            SelectedComponent = Components[0];
            NoComponent = 1;


        }

        public ObservableCollection<string> GroupEncoded
        {
            get { return _GroupEncoded; }
            set
            {
                if (Equals(_GroupEncoded, value))
                    return;
                _GroupEncoded = value;
                OnPropertyChanged(nameof(GroupEncoded));
            }
        }

        public List<Components> Components
        {
            get { return _Components; }
            set
            {
                if (Equals(_Components, value))
                    return;
                _Components = value;
                OnPropertyChanged(nameof(Components));
            }
        }

        public Components SelectedComponent
        {
            get { return _SelectedComponent; }
            set
            {
                if (Equals(_SelectedComponent, value))
                    return;
                _SelectedComponent = value;
                OnPropertyChanged(nameof(SelectedComponent));
            }
        }

        public DateTime Date
        {
            get { return _Date; }
            set
            {
                if (Equals(_Date, value))
                    return;
                _Date = value;
                OnPropertyChanged(nameof(Date));
            }
        }

        public int NoComponent
        {
            get { return _NoComponent; }
            set
            {
                if (_NoComponent == value)
                    return;
                _NoComponent = value;
                OnPropertyChanged(nameof(NoComponent));
            }
        }

        public string Encoded
        {
            get { return _Encoded; }
            set
            {
                if (_Encoded == value)
                    return;
                _Encoded = value;
                OnPropertyChanged(nameof(Encoded));
            }
        }

        public int GroupEncodeNo
        {
            get { return _GroupEncodeNo; }
            set
            {
                if (_GroupEncodeNo == value)
                    return;
                _GroupEncodeNo = value;
                OnPropertyChanged(nameof(GroupEncodeNo));
            }
        }

        public async Task<bool> GroupEncode()
        {
            // Only the selected component's Prefix char reaches Serials.Make; ComponentType is not
            // used on this path.
            var (success, result) = await Serials.Make(SelectedComponent.Prefix, GroupEncodeNo);
            GroupEncoded = result;
            // The setter skips the event when Make hands back the same collection instance, so the
            // event is raised again here to make the view refresh anyway.
            OnPropertyChanged(nameof(GroupEncoded));
            return success;
        }

        public void Encode()
        {
            Encoded = Encoding(Date, NoComponent, SelectedComponent.ComponentType);
        }

        /// <summary>
        /// Example: Persian 1402/07/15 with no = 3 gives V = 140^2^0^7^1^5^3 = 142, so V % 10 = 2.
        /// The digits are 0,1,2,2,7,5,3, giving "0122753"; a Case prefix for year 1400 or later
        /// makes "70122753".
        /// </summary>
        public string Encoding(DateTime date, int no, ComponentTypes type)
        {
            var persianCalendar = new PersianCalendar();
            int Y = persianCalendar.GetYear(date);
            int M = persianCalendar.GetMonth(date);
            int D = persianCalendar.GetDayOfMonth(date);
            // Y / 10 is all but the last digit of the year (140 for 1402), not a single digit;
            // everything is XOR-ed with the count and only the last decimal digit is kept as a
            // check digit.
            int V = ((Y / 10) ^ ((Y % 10)) ^ ((M / 10) ^ ((M % 10))) ^ ((D / 10) ^ ((D % 10))) ^ no);
            V = V % 10;
            // Digits are interleaved rather than in date order; no is appended whole, so a count
            // of 10 or more makes the code longer.
            string result = ((M / 10).ToString() + (D / 10).ToString() + (Y % 10).ToString() + V.ToString()
                            + (M % 10).ToString() + (D % 10).ToString() + no.ToString());
            // Only Case and Pump get a leading digit, chosen by whether the Persian year is before
            // 1400; Head and any other type get none, and Components.Prefix is not read here.
            switch (type)
            {
                case ComponentTypes.Case:
                    if (Y < 1400)
                        result = '9' + result;
                    else result = '7' + result;
                    break;
                case ComponentTypes.Pump:
                    if (Y < 1400)
                        result = '8' + result;
                    else result = '6' + result;

                    break;
                default:
                    break;
            }

            return result;
        }
    }

    /// <summary>
    /// One selectable component: ComponentType drives Encoding, and Prefix drives GroupEncode.
    /// </summary>
    public class Components
    {
        public ComponentTypes ComponentType { get; set; }
        public string ComponentName { get; set; }
        public char Prefix { get; set; }
    }
}
