using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using Salary.Models.SepidarOnline;

namespace Salary.ViewModels.Stcok
{
    /// <summary>
    /// Lists the other items with a check box that says whether each is a sub-part of Item
    /// (Item.tItem2). SaveData writes the choices into Item on the caller's context; the caller's
    /// save writes them to the database.
    /// </summary>
    internal class EditParentItemViewModel : ViewModelBase
    {
        private tItem _Item;
        private ObservableCollection<ItemsWithCheckBoxes> _Items;

        public SepidarOnlineEntities Database { get; set; }

        public tItem Item
        {
            get { return _Item; }
            set
            {
                if (Equals(_Item, value))
                    return;
                SetProperty(ref _Item, value, nameof(Item));
            }
        }

        public ObservableCollection<ItemsWithCheckBoxes> Items
        {
            get { return _Items; }
            set
            {
                if (Equals(_Items, value))
                    return;
                SetProperty(ref _Items, value, nameof(Items));
            }
        }

        public async Task FillData()
        {
            try
            {
                var itemId = Item.ItemID;
                var items = await Database.tItem.Where(x => x.ItemID != itemId).OrderBy(x => x.Code).ToListAsync();
                var subIds = Item.tItem2.Select(x => x.ItemID).ToList();
                Items = new ObservableCollection<ItemsWithCheckBoxes>(items.Select(x => new ItemsWithCheckBoxes()
                {
                    ItemID = x.ItemID,
                    Code = x.Code,
                    Title = x.Title,
                    IsActive = x.IsActive,
                    IsSelected = subIds.Contains(x.ItemID)
                }));
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }

        /// <summary>
        /// Adds the checked items to Item's sub-parts and removes the unchecked ones; the rows are
        /// copies, so each is matched to the context's own item by its id.
        /// </summary>
        public async Task SaveData()
        {
            // Nothing was listed when loading failed, so nothing changes.
            if (Items == null)
                return;
            foreach (var row in Items)
            {
                var subItem = await Database.tItem.FindAsync(row.ItemID);
                if (row.IsSelected && !Item.tItem2.Contains(subItem))
                    Item.tItem2.Add(subItem);
                else if (!row.IsSelected && Item.tItem2.Contains(subItem))
                    Item.tItem2.Remove(subItem);
            }
        }
    }
}
