/*
 * Loads the current company's users and turns each one into a display row whose access text comes
 * from their newest active permission in the 30–35 range. FillData creates a fresh context and
 * stores it in DataBase, then replaces Users with a new collection of plain User rows. Waiting
 * stays true for the whole load so the view can show progress, and any failure is passed to
 * DatabaseOperator.ConnectError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using System.Collections.ObjectModel;
using Salary.Models;
using System.Data.Entity;

namespace Salary.ViewModels.Letters
{
    class AccessLevelViewModel : ViewModelBase
    {
        private DatabaseEntities database;

        public DatabaseEntities DataBase
        {
            get { return database; }
            set
            {
                if (object.Equals(database, value))
                    return;
                database = value;
                OnPropertyChanged();
            }
        }

        private bool _Waiting;
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return; _Waiting = value; OnPropertyChanged();
            }
        }
        private ObservableCollection<User> users;

        public ObservableCollection<User> Users
        {
            get { return users; }
            set
            {
                if (object.Equals(users, value)) return;
                users = value;
                OnPropertyChanged();
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new DatabaseEntities();
                // Include fetches PermissionOfUser in the same query, so the loop below reads
                // permissions from memory instead of querying once per user.
                var d = await DataBase.Users.Where(x => x.Company == Salary.Classes.User.CompanyId).Include(x=>x.PermissionOfUser).ToListAsync();
                Users = new ObservableCollection<User>();
                foreach (var user in d)
                {
                    // Keeps active permissions with fkPermission from 30 to 35, takes the one with
                    // the highest Id and shows fkPermission minus 30 as the level. For example,
                    // active records 31 (Id 5) and 34 (Id 9) give level 4.
                    var res = user.PermissionOfUser.Where(x => x.IsActive && x.fkPermission >= 30 && x.fkPermission <= 35).OrderByDescending(x=>x.Id).Select(x => $"سطح {(x.fkPermission - 30)}").FirstOrDefault();
                    // When no permission matches, FirstOrDefault returns null and the row shows
                    // the no-access text instead.
                    if (string.IsNullOrEmpty(res)) res = "بدون دسترسی";
                    Users.Add(new User() { UserName = user.Username, FullName=user.FullName,AccessDescription = res });
                }
            }
            catch
            {
                // Every exception lands here, so Users may hold only the rows added before the
                // failure.
                DatabaseOperator.ConnectError();
            }
            Waiting = false;
        }
    }

    /// <summary>
    /// Display-only row built by AccessLevelViewModel. Inside this namespace, the unqualified name
    /// User refers to this class, not to the database entity.
    /// </summary>
    public class User
    {
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string AccessDescription { get; set; }
    }

}
