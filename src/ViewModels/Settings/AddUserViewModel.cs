/*
 * Prepares a user-editing screen. Given a user, Fill builds one row for each permission in the
 * local cache and marks it active when that user holds an active grant for it. Setters check
 * equality first and then go through ViewModelBase.SetProperty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using static Salary.Classes.User;

namespace Salary.ViewModels.Settings
{
    internal class AddUserViewModel : ViewModelBase
    {
        private List<PermissionsList> _Permissions;
        private Users _User;
        private bool _Waiting;

        public List<PermissionsList> Permissions
        {
            get { return _Permissions; }
            set
            {
                if (Equals(_Permissions, value))
                    return;
                SetProperty(ref _Permissions, value, nameof(Permissions));
            }
        }

        public Users User
        {
            get { return _User; }
            set
            {
                if (Equals(_User, value))
                    return;
                SetProperty(ref _User, value, nameof(User));
            }
        }

        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return;
                SetProperty(ref _Waiting, value, nameof(Waiting));
            }
        }


        /// <summary>
        /// Reads only the Local collections of UserDatabase, so it reflects entities already loaded
        /// into the context and issues no query. The user must be non-null, because its pkId is
        /// read.
        /// </summary>
        public void Fill(Users user)
        {
            User = user;
            var p = new List<PermissionsList>();
            // Collects only the active grant rows belonging to this user; inactive grants never
            // mark a permission as active.
            var pex = UserDatabase.PermissionOfUser.Local.Where(x => x.IsActive == true && x.fkUserId == User.pkId)
                .ToList();
            foreach (var perm in UserDatabase.UserPermissions.Local)
            {
                var pl = new PermissionsList()
                {
                    IsActive = pex.Exists(x => x.fkPermission == perm.Id),
                    Description = perm.Description,
                    Id = perm.Id,
                    Explain = perm.Explain
                };
                p.Add(pl);
            }
            Permissions = p;
        }
    }

    /// <summary>
    /// Flat per-permission row built by Fill, combining the permission's text with the user's grant
    /// state.
    /// </summary>
    class PermissionsList
    {
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public int Id { get; set; }
        public string Explain { get; set; }
    }
}
