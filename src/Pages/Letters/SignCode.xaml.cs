/*
 * Confirms the user by an SMS code or an authenticator code, closing with `DialogResult` true on a
 * match. The SMS path applies only when an SMS result exists, reports success and the SMS box is
 * filled. Otherwise the authenticator box is checked against the current user's key, and any
 * key-up in the SMS box clears the error text.
 */
using Salary.Classes;
using System.Windows;
using System.Windows.Input;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for SignCode.xaml
    /// </summary>
    public partial class SignCode : FirstFloor.ModernUI.Windows.Controls.ModernWindow
    {
        SMSResult _SmsResult;

        public SignCode(string phone, SMSResult sMSResult)
        {
            InitializeComponent();
            txtPhone.Text = DatabaseOperator.ConvertNumbersToPersian(phone);
            _SmsResult = sMSResult;
            txtCode.Focus();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // If the SMS path applies, a wrong SMS code shows an error without trying the
            // authenticator code.
            if (_SmsResult != null && _SmsResult.Success == true && !string.IsNullOrWhiteSpace(txtCode.Text))
            {
                // The code must equal `Id` exactly as text, e.g. `Id` 4821 accepts only "4821",
                // not " 4821".
                if (_SmsResult.Id.ToString() == txtCode.Text)
                {
                    DialogResult = true;
                    Close();
                }
                else
                {
                    txtError.Text = "کد پیامک وارد شده اشتباه است";
                }
            }
            else if (!string.IsNullOrWhiteSpace(txtAuthenticate.Text))
            {
                var (IsVerified, CorrectLength) = User.Verify(User.CurrentUser.GoogleAutheticatorKey, txtAuthenticate.Text);
                if (IsVerified)
                {
                    DialogResult = true;
                    Close();
                }
                else
                {
                    // `CorrectLength` distinguishes a code of the wrong length from a well-formed
                    // but wrong code.
                    txtError.Text = CorrectLength ? "کد وارد شده اشتباه است" : "تعداد کاراکتر کد نادرست است";
                }
            }
        }

        private void txtCode_KeyUp(object sender, KeyEventArgs e)
        {
            txtError.Text = string.Empty;
        }
    }
}
