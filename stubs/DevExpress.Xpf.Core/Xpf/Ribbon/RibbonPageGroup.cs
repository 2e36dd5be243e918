// Stand-in for DevExpress WPF: RibbonPageGroup, written from the project's callers; a captioned
// group of bar items inside a RibbonPage.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonPageGroup : FrameworkContentElement
    {
        public string Caption { get; set; }

        public ObservableCollection<FrameworkContentElement> Items { get; } = new ObservableCollection<FrameworkContentElement>();
    }
}
