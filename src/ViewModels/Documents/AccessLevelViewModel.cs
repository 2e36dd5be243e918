/*
 * Builds an access-level listing for the users of the current company. FillData opens a new
 * context, loads those users with their permission rows, and turns each into a display row holding
 * user name, full name and an access description. The busy flag is raised for the whole load.
 */
using Salary;
using Salary.Classes;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Documents
{
    class AccessLevelViewModel : ViewModelBase
    {
        public DatabaseEntities DataBase
        {
            get { return boa; }
            set
            {
                if (object.Equals(boa, value))
                {
                    return;
                }
                else
                {
                    boa = value;
                    OnPropertyChanged("DataBase");
                }
            }
        }
        private DatabaseEntities boa;
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                {
                    return;
                }
                else
                {
                    
                    SetProperty(ref _Waiting, value);
                }
            }
        }
        private bool _Waiting = false;
        public ObservableCollection<Letters.User> Users
        {
            get { return users; }
            set
            {
                if (object.Equals(users, value))
                {
                    return;
                }
                else
                {
                    
                    SetProperty(ref users, value);
                }
            }
        }
        private ObservableCollection<Letters.User> users;
        public async Task FillData()
        {
            {
                Waiting = true;
                try
                {
                    DataBase = new DatabaseEntities();
                    // Include loads PermissionOfUser in the same query, so the filtering inside
                    // the loop runs in memory on rows already loaded.
                    var list = await DataBase.Users.Where(x => x.Company == User.CompanyId).Include(x => x.PermissionOfUser).ToListAsync();
                    // The collection is assigned empty before filling, so the view gets the new
                    // instance at once and then each row through the collection's add
                    // notifications.
                    Users = new ObservableCollection<Letters.User>();
                    foreach (var item in list)
                    {
                        // Among active permissions with id 40 to 45, the one with the highest row
                        // Id wins and the level shown is fkPermission minus 40, e.g. 43 gives
                        // level 3 in the label; with no match FirstOrDefault yields null.
                        string accessDescription = item.PermissionOfUser.Where(x => x.IsActive && x.fkPermission >= 40 && x.fkPermission <= 45).OrderByDescending(x => x.Id).Select(x => $"سطح {x.fkPermission - 40}").FirstOrDefault();
                        if (string.IsNullOrEmpty(accessDescription))
                        {
                            // Fallback label for users without a matching active permission.
                            accessDescription = "بدون دسترسی";
                        }
                        Users.Add(new Letters.User()
                        {
                            UserName = item.Username,
                            FullName = item.FullName,
                            AccessDescription = accessDescription
                        });
                    }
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

        }


    }
}
