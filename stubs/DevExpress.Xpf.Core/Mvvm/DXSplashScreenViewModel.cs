// Stand-in for DevExpress WPF: DXSplashScreenViewModel, written from the project's callers; the
// texts, logo and progress mode a splash screen shows, raising PropertyChanged so a shown splash
// window follows status updates.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DevExpress.Mvvm
{
    public class DXSplashScreenViewModel : INotifyPropertyChanged
    {
        private string status;
        private Uri logo;
        private string title;
        private string subtitle;
        private string copyright;
        private bool isIndeterminate;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Status
        {
            get { return status; }
            set { Set(ref status, value); }
        }

        public Uri Logo
        {
            get { return logo; }
            set { Set(ref logo, value); }
        }

        public string Title
        {
            get { return title; }
            set { Set(ref title, value); }
        }

        public string Subtitle
        {
            get { return subtitle; }
            set { Set(ref subtitle, value); }
        }

        public string Copyright
        {
            get { return copyright; }
            set { Set(ref copyright, value); }
        }

        public bool IsIndeterminate
        {
            get { return isIndeterminate; }
            set { Set(ref isIndeterminate, value); }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged; DevExpress's own
        /// view model, built on its BindableBase, raises it only when the value changes.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
