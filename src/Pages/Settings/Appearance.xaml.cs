/*
 * A settings page whose XAML bindings resolve against a new AppearanceViewModel assigned once at
 * construction.
 */
using System.Windows.Controls;

namespace Salary.Pages.Settings
{
    /// <summary>
    /// Interaction logic for Appearance.xaml
    /// </summary>
    public partial class Appearance : UserControl
    {
        public Appearance()
        {
            InitializeComponent();
            this.DataContext = new AppearanceViewModel();
        }

    }
}
