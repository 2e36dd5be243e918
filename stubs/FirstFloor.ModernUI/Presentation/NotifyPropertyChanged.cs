// Stand-in for FirstFloor ModernUI: NotifyPropertyChanged, written from the project's callers;
// a base class for view models that raises INotifyPropertyChanged.PropertyChanged.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FirstFloor.ModernUI.Presentation
{
    /// <summary>
    /// Base of the project's view models. Setters call OnPropertyChanged with a name, with
    /// nameof(...) or with no argument (the caller's member name is used then).
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
