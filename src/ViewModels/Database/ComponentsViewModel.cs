/*
 * Loads the current company's components into a fresh database context and exposes them as a
 * bindable collection, with Waiting raised during the load. FillData returns true on success, or
 * false after showing the connection error.
 */
#pragma warning disable 1591
using Salary.Classes;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class ComponentsViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        #region Fields
        ObservableCollection<Component> _Components;

        bool _Waiting;

        DatabaseEntities _DataBase;
        #endregion

        #region Properties
        public DatabaseEntities DataBase
        {
            get { return _DataBase; }
            set
            {
                if (object.Equals(_DataBase, value))
                    return;
                _DataBase = value;
                OnPropertyChanged("DataBase");
            }
        }
        public ObservableCollection<Component> Components
        {
            get { return _Components; }
            set
            {
                if (object.Equals(_Components, value))
                    return;
                _Components = value;
                OnPropertyChanged("Components");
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
                OnPropertyChanged("Waiting");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each call replaces DataBase with a new context, so the collection and any edits made
        /// through it belong to that context. On any failure it clears Waiting, shows the
        /// connection error and returns false, and Components keeps its earlier value.
        /// </summary>
        public async Task<bool> FillData()
        {
            try
            {
                Waiting = true;
                DataBase = new DatabaseEntities();
                await DataBase.Component.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                // Local is the context's in-memory view of tracked Component entities, so it holds
                // the rows just loaded and reflects entities later added to or removed from the
                // context.
                Components = DataBase.Component.Local;
                Waiting = false;
                return true;
            }
            catch
            {
                Waiting = false;
                DatabaseOperator.ConnectError();
                return false;
            }
           
        }
        #endregion
    }
}
