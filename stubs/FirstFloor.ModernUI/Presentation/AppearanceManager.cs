// Stand-in for FirstFloor ModernUI: AppearanceManager, written from the project's callers; holds
// the program's accent colour.
using System.Windows.Media;

namespace FirstFloor.ModernUI.Presentation
{
    /// <summary>
    /// One instance for the program, reached through Current. AccentColor starts as a blue.
    /// </summary>
    public class AppearanceManager
    {
        private AppearanceManager()
        {
        }

        public static AppearanceManager Current { get; } = new AppearanceManager();

        public Color AccentColor { get; set; } = Color.FromRgb(0x1B, 0xA1, 0xE2);
    }
}
