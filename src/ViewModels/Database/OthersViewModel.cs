/*
 * Loads lookup lists (countries, formal sale and buy goods, cheque books and ink sell categories)
 * into one new database context. Each list is exposed as the context's live Local collection, so
 * adding or removing items changes what DataBase tracks. Countries and ink sell categories are
 * loaded for all companies, the other three only for the current company. A separate PrintList
 * starts empty and raises its own property notice whenever items are added or removed.
 */
#pragma warning disable 1591

using Salary.Classes;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class OthersViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// فهرست کشورها
        /// </summary>
        ObservableCollection<Countries> _Countries;


        /// <summary>
        /// فهرست شرح کالا
        /// </summary>
        ObservableCollection<FormalGoods> _FormalGoods;

        /// <summary>
        /// فهرست شرح کالا خرید
        /// </summary>
        ObservableCollection<FormalBuyGoods> _FormalBuyGoods;

        /// <summary>
        /// فهرست دسته های دسته چک
        /// </summary>
        ObservableCollection<ChequeBooks> chequeBooks;
        ObservableCollection<InkSellCategory> _InkSells;

        bool _Waiting;

        DatabaseEntities _DataBase;
        ObservableCollection<InkSellCategory> _PrintList;
        #endregion

        #region Properties
      
        /// <summary>
        /// بانک اطلاعاتی
        /// </summary>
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

        /// <summary>
        /// PrintList is created here, so it is never null. Only this instance is subscribed; a
        /// collection assigned later through the PrintList setter does not relay its item changes.
        /// </summary>
        public OthersViewModel()
        {
            PrintList = new ObservableCollection<InkSellCategory>();
            PrintList.CollectionChanged += PrintList_CollectionChanged;
        }

        /// <summary>
        /// Relays item changes as a PrintList property change, so bindings that read the list as a
        /// whole re-evaluate even though the reference stays the same.
        /// </summary>
        private void PrintList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("PrintList");
        }

        /// <summary>
        /// فهرست کشورها
        /// </summary>
        public ObservableCollection<Countries> Countries
        {
            get { return _Countries; }
            set
            {
                if (object.Equals(_Countries, value))
                    return;
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        /// <summary>
        /// فهرست شرح کالا
        /// </summary>
        public ObservableCollection<FormalGoods> FormalGoods
        {
            get { return _FormalGoods; }
            set
            {
                if (object.Equals(_FormalGoods, value))
                    return;
                _FormalGoods = value;
                OnPropertyChanged("FormalGoods");
            }
        }


        /// <summary>
        /// فهرست شرح کالا خرید
        /// </summary>
        public ObservableCollection<FormalBuyGoods> FormalBuyGoods
        {
            get { return _FormalBuyGoods; }
            set
            {
                if (object.Equals(_FormalBuyGoods, value))
                    return;
                _FormalBuyGoods = value;
                OnPropertyChanged("FormalBuyGoods");
            }
        }

        /// <summary>
        /// فهرست دسته های دسته چک
        /// </summary>
        public ObservableCollection<ChequeBooks> ChequeBooks
        {
            get { return chequeBooks; }
            set
            {
                if (object.Equals(chequeBooks, value))
                    return;
                chequeBooks = value;
                OnPropertyChanged("ChequeBooks");
            }
        }


        /// <summary>
        /// فهرست دسته های جوهر
        /// </summary>
        public ObservableCollection<InkSellCategory> InkSells
        {
            get { return _InkSells; }
            set
            {
                if (object.Equals(_InkSells, value))
                    return;
                _InkSells = value;
                OnPropertyChanged("InkSells");
            }
        }

      

        /// <summary>
        /// در حال انجام عمیلات
        /// </summary>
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

        public ObservableCollection<InkSellCategory> PrintList
        {
            get { return _PrintList; }
            set
            {
                if (object.Equals(_PrintList, value))
                    return;
                _PrintList = value;
                OnPropertyChanged("PrintList");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// پر کردن اطلاعات
        /// </summary>
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                // A new context on each call drops the entities tracked by the previous one, so
                // unsaved changes made through the old collections are no longer reachable through
                // DataBase.
                DataBase = new DatabaseEntities();
                await DataBase.Countries.LoadAsync();
                await DataBase.FormalGoods.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                await DataBase.InkSellCategory.LoadAsync();
                await DataBase.FormalBuyGoods.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                await DataBase.ChequeBooks.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                // Each Local collection holds the entities of that type that DataBase tracks, so
                // items added to or removed from it are added to or removed from the context.
                Countries = DataBase.Countries.Local;
                FormalGoods = DataBase.FormalGoods.Local;
                InkSells = DataBase.InkSellCategory.Local;
                FormalBuyGoods = DataBase.FormalBuyGoods.Local;
                ChequeBooks = DataBase.ChequeBooks.Local;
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
        #endregion
    }
}
