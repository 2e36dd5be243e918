/*
 * Loads the document types of the current company into a new database context and exposes them as
 * an observable collection for editing, with a busy flag raised while loading.
 */
using Salary.Classes;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Salary.ViewModels.Documents
{
    class TypesViewModel : ViewModelBase
    {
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
        public ObservableCollection<DocumentsTypes> Types
        {
            get { return _Types; }
            set
            {
                if (object.Equals(_Types, value))
                {
                    return;
                }
                else
                {
                    SetProperty(ref _Types, value);
                }
            }
        }
        private ObservableCollection<DocumentsTypes> _Types;
        public DatabaseEntities DataBase
        {
            get { return _DataBase; }
            set
            {
                if (object.Equals(_DataBase, value))
                {
                    return;
                }
                else
                {
                    _DataBase = value;
                    OnPropertyChanged("DataBase");
                }
            }
        }
        private DatabaseEntities _DataBase;

        public async Task FillData()
        {
            Waiting = true;
            try
            {
                // Each call replaces the context, so entities tracked by the previous one are no
                // longer part of Types after the reload.
                DataBase = new DatabaseEntities();
                // LoadAsync fills the context's cache without returning rows; Types then binds to
                // Local.
                await DataBase.DocumentsTypes.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                // Local is two-way: an item added to or removed from Types is added to or marked
                // for removal in this context, so a later SaveChanges on DataBase persists it.
                Types = DataBase.DocumentsTypes.Local;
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
