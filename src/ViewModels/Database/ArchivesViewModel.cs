/*
 * Loads the archive records of the current user's company into a fresh database context and
 * exposes them for binding, with a busy flag raised while loading. Archives stays empty until
 * FillData has run.
 */
using Salary.Classes;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Security.Policy;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class ArchivesViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        public ObservableCollection<tbl_Archieves> Archives
        {
            get { return _Archives; }
            set
            {
                if (object.Equals(_Archives, value))
                {
                    return;
                }
                else
                {
                    _Archives = value;
                    OnPropertyChanged(nameof(Archives));
                }
            }
        }
        private ObservableCollection<tbl_Archieves> _Archives;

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
                    _Waiting = value;
                    OnPropertyChanged(nameof(Waiting));
                }
            }
        }
        private bool _Waiting = false;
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
                    OnPropertyChanged(nameof(DataBase));
                }
            }
        }
        private DatabaseEntities _DataBase;

        public async Task  FillData()
        {
            Waiting = true;
            try
            {
                // A new context per call drops whatever the previous one tracked, so each refill
                // starts from the database state.
                DataBase = new DatabaseEntities();
                // Archives are filtered through their customer's MasterComanyId against
                // User.CompanyId and sorted by ReceiptNo; LoadAsync only fills the context's cache
                // and returns no rows.
                await DataBase.tbl_Archieves.Where(x => x.customers.MasterComanyId == User.CompanyId).OrderBy(x => x.ReceiptNo).LoadAsync();
                // Local is the context's observable view of tracked archive entities, so rows
                // later added to or removed from this context show up in the bound collection.
                Archives = DataBase.tbl_Archieves.Local;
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
