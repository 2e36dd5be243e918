/*
 * Base for view models that raise PropertyChanged when a property setter stores a new value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Salary.Classes
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with object.Equals, so an equal value raises no event and returns false;
        /// CallerMemberName fills in the calling property's name.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
       

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
