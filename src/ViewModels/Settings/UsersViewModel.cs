/*
 * Loads the user list from UserDatabase's local cache into a bindable property, with Waiting set
 * for the duration of the load.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using static Salary.Classes.User;

namespace Salary.ViewModels.Settings
{
    internal class UsersViewModel : NotifyPropertyChanged
    {
        private IEnumerable<Users> _Users;
        private bool _Waiting;

        public IEnumerable<Users> Users
        {
            get { return _Users; }
            set
            {
                if (Equals(_Users, value))
                    return;
                _Users = value;
                OnPropertyChanged(nameof(Users));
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
                OnPropertyChanged(nameof(Waiting));
            }
        }

        public async Task FillData()
        {
            Waiting = true;
            try
            {
                // Task.Run only moves the cache read onto a pool thread; Users is assigned there,
                // so its change notification is raised from that thread.
                await Task.Run(() => { Users = UserDatabase.Users.Local; });
            }
            catch
            {
                // Any exception during the read is reported through ConnectError; the finally
                // block clears Waiting whether the load succeeded or failed.
                Salary.Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                Waiting = false;
            }
        }
    }
}
