/*
 * Loads the current company's text templates that are not soft-deleted into a new
 * LettersDatabaseEntities context. It exposes the context's Local collection through the Covers
 * property, so edits, additions and removals there are tracked by DataBase for later saving.
 * Waiting is true during the load, and failures go to ConnectError.
 */
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using Salary.Models;

namespace Salary.ViewModels.Letters
{
    class TextTemplateViewModel : ViewModelBase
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
        /// <summary>
        /// Despite its name, this collection holds TextTemplate entities.
        /// </summary>
        private ObservableCollection<TextTemplate> _Covers;

        public ObservableCollection<TextTemplate> Covers
        {
            get { return _Covers; }
            set
            {
                if (object.Equals(_Covers, value)) return;
                _Covers = value;
                OnPropertyChanged();
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new LettersDatabaseEntities();
                // Only rows with IsDeleted false for the current company are loaded.
                await DataBase.TextTemplate.Where(x => x.Company == Salary.Classes.User.CompanyId && x.IsDeleted == false).LoadAsync();
                // Local stays in sync with the context, so removing an item from Covers marks that
                // template as deleted.
                Covers = DataBase.TextTemplate.Local;
            
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            Waiting = false;
        }
    }

}
