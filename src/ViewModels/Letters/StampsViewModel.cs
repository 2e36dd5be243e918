/*
 * Loads the current company's stamps that are not soft-deleted into a new LettersDatabaseEntities
 * context. It exposes the context's Local collection as Stamps, so additions, removals and edits
 * on Stamps are tracked by the same DataBase instance for saving. Waiting is true during the load,
 * and failures go to ConnectError.
 */
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using Salary.Models;

namespace Salary.ViewModels.Letters
{
    class StampsViewModel : ViewModelBase
    {
        private LettersDatabaseEntities database;

        public LettersDatabaseEntities DataBase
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
        private ObservableCollection<Stamps> stamps;

        public ObservableCollection<Stamps> Stamps
        {
            get { return stamps; }
            set
            {
                if (object.Equals(stamps, value))
                    return;
                stamps = value;
                OnPropertyChanged();
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new LettersDatabaseEntities();
                // Only rows with IsDeleted false for the current company are loaded into the
                // context.
                await DataBase.Stamps.Where(x => x.Company == Salary.Classes.User.CompanyId && x.IsDeleted == false).LoadAsync();
                // Local stays in sync with the context, so adding to Stamps marks the entity as
                // added in DataBase.
                Stamps = DataBase.Stamps.Local;
            
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            // Runs after both success and failure, so the busy flag always clears.
            Waiting = false;
        }
    }

}
