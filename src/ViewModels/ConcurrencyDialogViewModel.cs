using Salary.Classes.Database;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Salary.ViewModels
{
    /// <summary>
    /// The conflicting fields of one entity, each holding the value chosen for it.
    /// </summary>
    public class ConcurrencyDialogViewModel
    {
        public ConcurrencyDialogViewModel(IEnumerable<ConcurrencyField> conflicts)
        {
            Conflicts = new ObservableCollection<ConcurrencyField>(conflicts);
        }

        public ObservableCollection<ConcurrencyField> Conflicts { get; }
    }
}
