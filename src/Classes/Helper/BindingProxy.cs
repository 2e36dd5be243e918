using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Salary.Classes.Helper
{
    /// <summary>
    /// Binds the property it is set on through the binding given as Source. Source is typed as a
    /// binding because XAML lets a binding be set on a plain property only when the property can
    /// hold one.
    /// </summary>
    public class BindingProxy : MarkupExtension
    {
        public BindingBase Source { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Source?.ProvideValue(serviceProvider);
        }
    }
}
