// Stand-in for DevExpress WPF: DXImageHelper, written from the project's callers. A plain
// stand-in: the vendor's image library the path points into is not available, so it returns no
// image (null) and items show their text only.
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public static class DXImageHelper
    {
        public static ImageSource GetImageSource(string path)
        {
            return null;
        }
    }
}
