/*
 * Window listing the services for one component serial: the serial is set on the ViewModel before
 * Loaded fires, so the load-time FillData and every Load click query that serial.
 */
using System.Windows;

namespace Salary.Pages.Database
{
    public partial class ServicesOfComponent
    {
        public ServicesOfComponent(string serial)
        {
            InitializeComponent();
            ViewModel.Serial = serial;
            this.Loaded += ServicesOfComponent_Loaded;
        }

        private async void ServicesOfComponent_Loaded(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }

        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }
    }
}
