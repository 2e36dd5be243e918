using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;

namespace Salary.Classes
{
    /// <summary>
    /// The text of a grid's search panel, read before the grid's rows are reloaded and searched
    /// again afterwards.
    /// </summary>
    public static class RadGridViewExtensions
    {
        /// <summary>
        /// The text in the grid's search panel; empty when the grid shows no search panel.
        /// </summary>
        public static string GetSearchBoxText(this RadGridView grid)
        {
            var panel = grid.ChildrenOfType<GridViewSearchPanel>().FirstOrDefault();
            return (panel?.DataContext as SearchViewModel)?.SearchText ?? string.Empty;
        }

        /// <summary>
        /// Searches the grid for the text, as if typed in its search panel.
        /// </summary>
        public static void SearchWithSearchBox(this RadGridView grid, string text)
        {
            RadGridViewCommands.SearchByText.Execute(text, grid);
        }
    }
}
