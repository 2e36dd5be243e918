/*
 * A page that encodes serials through its view model and copies the output to the clipboard. One
 * button encodes a single value. The other awaits a group encoding, joins the resulting list into
 * text and copies it. The navigation hooks are empty.
 */
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.SerialEncoder
{
    /// <summary>
    /// Interaction logic for Encoder.xaml
    /// </summary>
    public partial class Encoder : UserControl, IPageContent
    {
        
        public void OnNavigatingTo(CancelEventArgs e)
        {
        }

        public Task OnNavigatedTo()
        {
            return Task.CompletedTask;
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
        }

        public void OnNavigatedFrom()
        {
        }
        public Encoder()
        {
            InitializeComponent();
            // The combo box is bound here in code after InitializeComponent, so that the named
            // control already exists.
            cmbComponent.ItemsSource = ViewModel.Components;
        }
        private void btnEncodeOne_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Encode();
            MyClipboard.SetText(ViewModel.Encoded);
        }
        private async void btnGroupEncoding_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // Waiting is reset in the finally block, so it clears on success, on a false
                // result and on an exception.
                ViewModel.Waiting = true;
                var result = await ViewModel.GroupEncode();
                ListJoinConverter converter = new ListJoinConverter();
                // The joined list is copied before the result is checked, so whatever was encoded
                // still reaches the clipboard when the count falls short.
                MyClipboard.SetText(converter.Convert(ViewModel.GroupEncoded, null, null, null).ToString());
                if (result == false)
                    Alert.Show("تعداد سریال به اندازه کافی یافت نشد", "Serial Encoder", this);

            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, "Serial Encoder", this);
            }
            finally
            {
                ViewModel.Waiting = false;

            }
        }
    }
}
