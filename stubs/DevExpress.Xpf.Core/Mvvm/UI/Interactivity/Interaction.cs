// Stand-in for DevExpress WPF: Interaction.Behaviors, written from the project's callers; an
// attached collection that holds the behaviors XAML gives an element and attaches each Behavior
// in it to that element (and detaches it when it leaves the collection).
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public static class Interaction
    {
        // Registered under another name so XAML can only add to the collection through
        // GetBehaviors, never replace it.
        private static readonly DependencyProperty BehaviorsStoreProperty = DependencyProperty.RegisterAttached(
            "BehaviorsStore", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The element's behavior collection, created on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject element)
        {
            var behaviors = (BehaviorCollection)element.GetValue(BehaviorsStoreProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(element);
                element.SetValue(BehaviorsStoreProperty, behaviors);
            }
            return behaviors;
        }
    }

    /// <summary>
    /// The behaviors of one element.
    /// </summary>
    public class BehaviorCollection : Collection<DependencyObject>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, DependencyObject item)
        {
            base.InsertItem(index, item);
            (item as Behavior)?.Attach(owner);
        }

        protected override void SetItem(int index, DependencyObject item)
        {
            (this[index] as Behavior)?.Detach();
            base.SetItem(index, item);
            (item as Behavior)?.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            (this[index] as Behavior)?.Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (DependencyObject item in this)
            {
                (item as Behavior)?.Detach();
            }
            base.ClearItems();
        }
    }
}
