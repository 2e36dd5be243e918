/*
 * Loads the company's groups that are not soft-deleted, plus all non-deleted recipients, into one
 * new context on a thread-pool thread. It then exposes the groups' Local collection as Groups.
 * Loading both sets into the same context lets Entity Framework link related entities already in
 * memory, so navigation between them needs no further query. Waiting covers the whole load, and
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
    class RecepiantsViewModel : ViewModelBase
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
        private ObservableCollection<Groups> _Groups;

        public ObservableCollection<Groups> Groups
        {
            get { return _Groups; }
            set
            {
                if (object.Equals(_Groups, value)) return;
                _Groups = value;
                OnPropertyChanged();
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                // Task.Run keeps the synchronous Load calls off the UI thread, so the DataBase and
                // Groups setters raise PropertyChanged from a background thread.
                await Task.Run(() =>
                {
                DataBase = new LettersDatabaseEntities();
                DataBase.Groups.Where(x => x.Company == Salary.Classes.User.CompanyId && x.IsDeleted == false).Load();
                // Recipients are filtered only by IsDeleted, not by company.
                DataBase.Recepiants.Where(x => x.IsDeleted == false).Load();
                Groups = DataBase.Groups.Local;
                });

             


            }
            catch
            {
                // Exceptions thrown inside Task.Run come back through the await and are handled
                // here.
                DatabaseOperator.ConnectError();
            }
            Waiting = false;
        }
    }

}
