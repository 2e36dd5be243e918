/*
 * Keeps a RadMultiColumnComboBox's SelectedItems and a view-model collection in step in both
 * directions through an attached SelectedItems property. Setting the property on a combo box
 * creates a behavior instance that first copies the bound collection into the combo's selection
 * and then listens to both sides. When either side changes, the handler detaches both listeners,
 * overwrites the other side with a full copy through Transfer, and reattaches them, so the copy's
 * own change events do not bounce back.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Salary.ViewModels.Salaries
{
    class SelectedItemsBehavior : ViewModelBase
    {
        #region Constructors and Destructors
        /// <summary>
        /// Pass Combo and Collection
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="selectedItems"></param>
        public SelectedItemsBehavior(RadMultiColumnComboBox combo, INotifyCollectionChanged selectedItems)
        {
            this.comboBox = combo;
            this.selectedItems = selectedItems;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Helper for set <see cref="SelectedItemsProperty"/>.
        /// </summary>
        /// <param name="dependencyObject"><see cref="DependencyObject"/> to set <see cref="SelectedItemsProperty"/> on.</param>
        /// <param name="selectedItems">SelectedItems <see cref="DependencyProperty"/> value.</param>
        public static void SetSelectedItems(DependencyObject dependencyObject, INotifyCollectionChanged selectedItems)
        {
            dependencyObject.SetValue(SelectedItemsProperty, selectedItems);
        }

        /// <summary>
        /// Helper for get <see cref="SelectedItemsProperty"/>.
        /// </summary>
        /// <param name="dependencyObject"><see cref="DependencyObject"/> to read <see cref="SelectedItemsProperty"/> from.</param>
        /// <returns>SelectedItems <see cref="DependencyProperty"/> value.</returns>
        public static INotifyCollectionChanged GetSelectedItems(DependencyObject dependencyObject)
        {
            return (INotifyCollectionChanged)dependencyObject.GetValue(SelectedItemsProperty);
        }
        #endregion

        #region Fields
        private readonly RadMultiColumnComboBox comboBox;
        private readonly INotifyCollectionChanged selectedItems;
        /// <summary>
        /// Identifies the <see cref="SelectedItemsProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached(
                "SelectedItems",
                typeof(INotifyCollectionChanged),
                typeof(SelectedItemsBehavior),
                new PropertyMetadata(OnSelectedItemsPropertyChanged));
        #endregion

        #region Methods
        /// <summary>
        /// Only a RadMultiColumnComboBox with an INotifyCollectionChanged value is wired up. Any
        /// other target, or a null or differently typed value, is ignored.
        /// </summary>
        private static void OnSelectedItemsPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            RadMultiColumnComboBox comboBox = dependencyObject as RadMultiColumnComboBox;
            INotifyCollectionChanged selectedItems = e.NewValue as INotifyCollectionChanged;
            if (comboBox != null && selectedItems != null)
            {
                SelectedItemsBehavior transfer = new SelectedItemsBehavior(comboBox, selectedItems);
                transfer.Attach();
            }
        }
        private void Attach()
        {
            if (comboBox != null && selectedItems != null)
            {
                // The first copy goes from the collection to the combo, replacing the combo's
                // selection with the bound items. If the bound value is not an IList, Transfer
                // receives null and copies nothing.
                this.UpdateTransfer(this.selectedItems);

                // Removing the handler before adding it keeps this instance from being subscribed
                // twice to the same collection.
                selectedItems.CollectionChanged -= this.ContextSelectedItems_CollectionChanged;
                selectedItems.CollectionChanged += this.ContextSelectedItems_CollectionChanged;
            }
        }
        private void UpdateTransfer(object items)
        {
            // The combo's SelectedItems is cast to RadObservableCollection<object>, so Transfer
            // writes into the control's own selection list.
            Transfer(items as IList, (RadObservableCollection<object>)comboBox.SelectedItems);

            comboBox.SelectionChanged += this.ComboSelectionChanged;
        }
        private void ContextSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // If the listeners stayed attached, each Clear and Add on the combo would raise
            // SelectionChanged, which would overwrite the collection that this Transfer is still
            // enumerating.
            this.UnsubscribeFromEvents();

            Transfer(this.selectedItems as IList, (RadObservableCollection<object>)comboBox.SelectedItems);

            this.SubscribeToEvents();
        }

        private void ComboSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            this.UnsubscribeFromEvents();

            // For example, if the collection holds A and B and the user adds C in the combo, the
            // collection is cleared and refilled as A, B, C while its listener is detached.
            Transfer((RadObservableCollection<object>)comboBox.SelectedItems, this.selectedItems as IList);

            this.SubscribeToEvents();
        }
        private void SubscribeToEvents()
        {
            comboBox.SelectionChanged += this.ComboSelectionChanged;
            if (selectedItems != null)
            {
                selectedItems.CollectionChanged += this.ContextSelectedItems_CollectionChanged;
            }
        }


        private void UnsubscribeFromEvents()
        {
            comboBox.SelectionChanged -= this.ComboSelectionChanged;
            if (selectedItems != null)
            {
                selectedItems.CollectionChanged -= this.ContextSelectedItems_CollectionChanged;
            }
        }
        #endregion

        /// <summary>
        /// انتقال داده ها
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public static void Transfer(IList source, IList target)
        {
            // If either side is null, nothing happens. Otherwise the target is cleared and every
            // source item is added in order, so the target ends as a full copy even when only one
            // item differed.
            if (source == null || target == null)
            {
                return;
            }

            target.Clear();
            foreach (var item in source)
            {
                target.Add(item);
            }
        }
    }
}
