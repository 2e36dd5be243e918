using Salary.Classes;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Salary
{
    /// <summary>
    /// Starts with UserDialog; each dialog hands over by becoming MainWindow before it closes, and
    /// the application ends when the current MainWindow closes.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// After this long without keyboard or mouse input the application ends, unless a
        /// keep-alive is held by a long operation (an upload, an open letter editor, ...).
        /// </summary>
        private static readonly TimeSpan IdleTimeout = TimeSpan.FromMinutes(30);
        private const int HotKeyId = 1;
        private const int WM_HOTKEY = 0x0312;
        private const uint MOD_ALT = 0x1, MOD_CONTROL = 0x2, VK_S = 0x53;

        private static int keepAliveCount;
        private DispatcherTimer idleTimer;

        public static App Instance { get; private set; }

        public App()
        {
            Instance = this;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The entities' display names and validation rules live in these buddy classes.
            DatabaseOperator.AddDataAnnonationClass(typeof(tbl_Presences), typeof(PresencesDataAnnonation));
            DatabaseOperator.AddDataAnnonationClass(typeof(tInsurance), typeof(InsuranceDataAnnonation));
            DatabaseOperator.AddDataAnnonationClass(typeof(tSubInsurance), typeof(tSubInsuranceDataAnnonation));
            DatabaseOperator.AddDataAnnonationClass(typeof(tSubMissions), typeof(tSubMissionsDataAnnonation));
            DatabaseOperator.AddDataAnnonationClass(typeof(tBankAccounts), typeof(tBankAccountsDataAnnonation));
            DatabaseOperator.AddDataAnnonationClass(typeof(Models.SentLetters), typeof(Models.SentLettersAnnonates));
            DatabaseOperator.AddDataAnnonationClass(typeof(Models.tAttachment), typeof(Models.AttachmentAnnonates));
            DatabaseOperator.AddDataAnnonationClass(typeof(Models.Recepiants), typeof(Models.RecepiantsAnnonate));
            DatabaseOperator.AddDataAnnonationClass(typeof(Models.Groups), typeof(Models.GroupsAnnonate));
            DatabaseOperator.AddDataAnnonationClass(typeof(Models.tFiles), typeof(Models.tFilesAnnonates));
            idleTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            idleTimer.Tick += IdleTimer_Tick;
            idleTimer.Start();

            var dialog = new UserDialog();
            MainWindow = dialog;
            dialog.Show();
        }

        /// <summary>
        /// Each call must be paired with one ReleaseFromKeepAlive.
        /// </summary>
        public static void KeepAlive()
        {
            Interlocked.Increment(ref keepAliveCount);
        }

        /// <summary>
        /// A release with no hold left is ignored, so an extra release can't cancel a later hold.
        /// </summary>
        public static void ReleaseFromKeepAlive()
        {
            int count;
            do
            {
                count = keepAliveCount;
                if (count == 0)
                    return;
            }
            while (Interlocked.CompareExchange(ref keepAliveCount, count - 1, count) != count);
        }

        private void IdleTimer_Tick(object sender, EventArgs e)
        {
            if (keepAliveCount > 0)
                return;
            var info = new LASTINPUTINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);
            if (GetLastInputInfo(ref info) && TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - info.dwTime)) >= IdleTimeout)
                Shutdown();
        }

        /// <summary>
        /// Ctrl+Alt+S brings the main window to the front from any program. Called once the user
        /// has signed in.
        /// </summary>
        public void StartGlobalHotKey()
        {
            if (RegisterHotKey(IntPtr.Zero, HotKeyId, MOD_CONTROL | MOD_ALT, VK_S))
                ComponentDispatcher.ThreadFilterMessage += ComponentDispatcher_ThreadFilterMessage;
        }

        private void ComponentDispatcher_ThreadFilterMessage(ref MSG msg, ref bool handled)
        {
            if (msg.message == WM_HOTKEY && (int)msg.wParam == HotKeyId && MainWindow != null)
            {
                if (MainWindow.WindowState == WindowState.Minimized)
                    MainWindow.WindowState = WindowState.Normal;
                MainWindow.Activate();
                handled = true;
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            UnregisterHotKey(IntPtr.Zero, HotKeyId);
            base.OnExit(e);
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO info);

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }
}
