// Stand-in for DevExpress WPF: Interaction.Behaviors, written from the project's callers; an
// attached collection that holds the behaviors XAML gives an element. The code shows no behavior
// base class, so the stand-in only keeps the objects; it attaches nothing to the element.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public static class Interaction
    {
        // Registered under another name so XAML can only add to the collection through
        // GetBehaviors, never replace it.
        private static readonly DependencyProperty BehaviorsStoreProperty = DependencyProperty.RegisterAttached(
            "BehaviorsStore", typeof(Collection<DependencyObject>), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The element's behavior collection, created on first use.
        /// </summary>
        public static Collection<DependencyObject> GetBehaviors(DependencyObject element)
        {
            var behaviors = (Collection<DependencyObject>)element.GetValue(BehaviorsStoreProperty);
            if (behaviors == null)
            {
                behaviors = new Collection<DependencyObject>();
                element.SetValue(BehaviorsStoreProperty, behaviors);
            }
            return behaviors;
        }
    }
}
