/*
 * Loads the service records of the component whose serial is set in Serial, as an in-memory list
 * for binding. FillData opens its own context, queries View_ServicesOfComponent by exact serial
 * match, and raises Services once all rows are read. Waiting brackets the work, and failures go to
 * DatabaseOperator.ConnectError.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class ServicesOfComponentViewModel : ViewModelBase
    {
        bool _Waiting;
        DatabaseEntities database;
        string serial;
        IEnumerable<View_ServicesOfComponent> _Services;

        public DatabaseEntities Database
        {
            get => database;
            set
            {
                if (object.Equals(database, value))
                    return;
                database = value;
                OnPropertyChanged("Database");
            }
        }
        public string Serial
        {
            get => serial;
            set
            {
                // string.Equals is ordinal and case-sensitive, so a change in letter case alone
                // counts as a new serial.
                if (string.Equals(serial, value))
                    return;
                serial = value;
                OnPropertyChanged("Serial");
            }
        }

        public bool Waiting
        {
            get => _Waiting;
            set
            {
                if (_Waiting == value)
                    return;
                SetProperty(ref _Waiting, value);
            }
        }
        public IEnumerable<View_ServicesOfComponent> Services
        {
            get => _Services;
            set
            {
                if (object.Equals(_Services, value))
                    return;
                SetProperty(ref _Services, value);
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                // FillData uses a local context and does not set the Database property.
                var db = new DatabaseEntities();
                // Serial is read when the query runs, so it must be set before FillData. A serial
                // with no matching rows gives an empty list.
                var query = db.View_ServicesOfComponent.Where(x => x.Serial == Serial).AsNoTracking();
                var result = await query.ToListAsync();
                Services = result;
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
