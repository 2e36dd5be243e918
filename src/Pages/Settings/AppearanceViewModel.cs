using FirstFloor.ModernUI.Presentation;
using System.Windows.Media;

namespace Salary.Pages.Settings
{
    /// <summary>
    /// The accent colours the appearance page offers; picking one sets the program's accent
    /// through AppearanceManager, which the waiting panel and the file transfer bar read.
    /// </summary>
    public class AppearanceViewModel : NotifyPropertyChanged
    {
        private readonly Color[] accentColors =
        {
            Color.FromRgb(0x1b, 0xa1, 0xe2),   // blue
            Color.FromRgb(0x00, 0xab, 0xa9),   // teal
            Color.FromRgb(0x33, 0x99, 0x33),   // green
            Color.FromRgb(0x8c, 0xbf, 0x26),   // lime
            Color.FromRgb(0xf0, 0x96, 0x09),   // orange
            Color.FromRgb(0xe5, 0x14, 0x00),   // red
            Color.FromRgb(0xff, 0x00, 0x97),   // magenta
            Color.FromRgb(0xa2, 0x00, 0xff),   // purple
        };

        public Color[] AccentColors
        {
            get { return accentColors; }
        }

        public Color SelectedAccentColor
        {
            get { return AppearanceManager.Current.AccentColor; }
            set
            {
                if (AppearanceManager.Current.AccentColor == value)
                    return;
                AppearanceManager.Current.AccentColor = value;
                OnPropertyChanged(nameof(SelectedAccentColor));
            }
        }
    }
}
