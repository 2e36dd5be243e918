/*
 * Loads the current company's signers that are not soft-deleted into a new LettersDatabaseEntities
 * context. It exposes the context's Local collection as Signers, so changes made to that
 * collection are tracked by DataBase and saved with it. Waiting is true during the load, and
 * failures go to ConnectError.
 */
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using Salary.Models;

namespace Salary.ViewModels.Letters
{
    class SignersViewModel : ViewModelBase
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
        private ObservableCollection<Signers> _Signers;

        public ObservableCollection<Signers> Signers
        {
            get { return _Signers; }
            set
            {
                if (object.Equals(_Signers, value)) return;
                _Signers = value;
                OnPropertyChanged();
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new LettersDatabaseEntities();
                // The company filter uses the Comany column of Signers, and soft-deleted rows are
                // excluded.
                await DataBase.Signers.Where(x => x.Comany == Salary.Classes.User.CompanyId && x.IsDeleted == false).LoadAsync();
                // Local is an observable view of the tracked entities, so adding or removing items
                // marks them as added or deleted in DataBase.
                Signers = DataBase.Signers.Local;
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            // Runs after both success and failure, so the busy flag always resets.
            Waiting = false;
        }
    }

}
