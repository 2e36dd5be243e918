using DevExpress.Mvvm.UI.Interactivity;
using Telerik.Windows.Controls;

namespace Salary.Classes.Helper
{
    /// <summary>
    /// Shows the grid's column footers, where the totals of its columns (FooterSummery) stand.
    /// </summary>
    public class TotalService : Behavior<RadGridView>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.ShowColumnFooters = true;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ShowColumnFooters = false;
            base.OnDetaching();
        }
    }
}
