/*
 * A user control whose Busy dependency property, false by default, signals a waiting state; Active
 * and Deactive are shorthand for setting it true and false, and SelectedAccentColor hands bindings
 * the current ModernUI accent color.
 */
using FirstFloor.ModernUI.Presentation;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Salary
{
    /// <summary>
    /// WaitingPanel.xaml 的交互逻辑
    /// </summary>
    public partial class WaitingPanel : UserControl
    {
        public static readonly DependencyProperty BusyProperty =
            DependencyProperty.Register("Busy", typeof(bool), typeof(WaitingPanel), new PropertyMetadata(false));

        [EditorBrowsable(EditorBrowsableState.Always), Description("Busy")]
        public bool Busy
        {
            get
            {
                return (bool)this.GetValue(BusyProperty);
            }
            set
            {
                this.SetValue(BusyProperty, value);
            }
        }

        public WaitingPanel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds a new brush on every read, so it reflects the accent color at the moment the
        /// binding evaluates.
        /// </summary>
        public SolidColorBrush SelectedAccentColor
        {
            get
            {
                return new SolidColorBrush(AppearanceManager.Current.AccentColor);
            }
        }
        public void Active()
        {
            this.Busy = true;
        }

        public void Deactive()
        {
            this.Busy = false;
        }
        
    }
}
