// Stand-in for DevExpress WPF: RibbonPage, written from the project's callers; a ribbon tab
// holding groups. A viewer that takes the page shows it as a TabItem (see RibbonView).
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonPage : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(RibbonPage), new PropertyMetadata(true));

        public string Caption { get; set; }

        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();

        /// <summary>
        /// False hides the page's tab.
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
    }
}
