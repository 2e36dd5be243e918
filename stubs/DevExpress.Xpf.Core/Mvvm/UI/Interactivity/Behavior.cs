// Stand-in for DevExpress WPF: the behavior base, written from the project's callers (the
// behaviors its XAML gives through Interaction.Behaviors). A behavior is attached to one element
// and works on it between OnAttached and OnDetaching.
using System;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public bool IsAttached => AssociatedObject != null;

        public void Attach(DependencyObject obj)
        {
            if (obj == AssociatedObject)
            {
                return;
            }
            if (IsAttached)
            {
                throw new InvalidOperationException("The behavior is already attached to another element.");
            }
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (!IsAttached)
            {
                return;
            }
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    /// <summary>
    /// A behavior for elements of type T.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
