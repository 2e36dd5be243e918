using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Threading.Tasks;
using Salary.Classes;
using Salary.Models.SepidarOnline;

namespace Salary.ViewModels.Stcok
{
    /// <summary>
    /// Loads the stock items into the context's tracked collection, so the grid's edits (floor,
    /// ceiling, shown in list) and the sub-parts chosen in EditParentItem are saved through
    /// Database.
    /// </summary>
    internal class StockItemsViewModel : ViewModelBase
    {
        private SepidarOnlineEntities _Database;
        private ObservableCollection<tItem> _Items;
        private bool _Waiting;

        public SepidarOnlineEntities Database
        {
            get { return _Database; }
            set
            {
                if (Equals(_Database, value))
                    return;
                SetProperty(ref _Database, value, nameof(Database));
            }
        }

        public ObservableCollection<tItem> Items
        {
            get { return _Items; }
            set
            {
                if (Equals(_Items, value))
                    return;
                SetProperty(ref _Items, value, nameof(Items));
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
        /// Starts a new context each time, so changes not saved before a reload are dropped.
        /// </summary>
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                Database = new SepidarOnlineEntities();
                await Database.tItem.LoadAsync();
                Items = Database.tItem.Local;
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
