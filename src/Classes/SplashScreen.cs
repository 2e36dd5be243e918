/*
 * Wraps a DevExpress splash screen or wait indicator shown over an owner object, keeping the
 * manager and view model so the status can be updated and the screen closed later.
 */
using System;
using DevExpress.Xpf.Core;
using System.Windows;
using DevExpress.Mvvm;

namespace Salary.Classes
{
    class SplashScreen
    {
        DependencyObject _owner;
        DXSplashScreenViewModel viewModel;
        private SplashScreenManager manager;
        public SplashScreen(DependencyObject owner)
        {
            this._owner = owner;
        }

        /// <summary>
        /// Builds a fresh indeterminate view model; null titles fall back to fixed English
        /// defaults.
        /// </summary>
        void Make(string title = null, string subtitle = null)
        {
            this.viewModel = new DXSplashScreenViewModel()
            {
                Logo = new Uri("pack://application:,,,/Assets/empty.png", UriKind.Absolute),
                Status = "Starting...",
                Title = title ?? "Loading Screen",
                Subtitle = subtitle ?? "Please wait",
                Copyright = "",
                IsIndeterminate = true,
            };
        }
        public void Show(string title = null, string subtitle = null)
        {
            Make(title, subtitle);
            // Each show stores a new manager, and Close acts only on the latest one.
            this.manager = SplashScreenManager.CreateFluent(viewModel);
            this.manager.Show(_owner);
        }

        public void showWaitIndicator(string title = null)
        {
            Make();
            viewModel.Status = title ?? "Please Wait...";
            this.manager = SplashScreenManager.CreateWaitIndicator(viewModel);
            this.manager.Show(_owner);
        }

        public void Close()
        {
            // Close does nothing before a show or when called twice; clearing viewModel makes
            // later UpdateStatus calls no-ops.
            if (manager != null)
            {
                manager.Close();
                manager = null;
                viewModel = null;
            }
        }

        public void UpdateStatus(string status)
        {
            if (viewModel != null)
                viewModel.Status = status;
        }
    }
}
