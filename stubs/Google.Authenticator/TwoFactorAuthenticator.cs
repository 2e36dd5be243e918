// Stand-in for the Google Authenticator library, written from the project's caller
// (Salary.Classes.User): time-based one-time codes (RFC 6238) through the Otp.NET package, and the
// setup code (manual key and QR image) through the QRCoder package.
using OtpNet;
using QRCoder;
using System;
using System.Text;

namespace Google.Authenticator
{
    /// <summary>
    /// What a user needs to add an account to an authenticator app.
    /// </summary>
    public class SetupCode
    {
        /// <summary>
        /// The secret in Base32, for typing into the app by hand.
        /// </summary>
        public string ManualEntryKey { get; set; }

        /// <summary>
        /// A PNG picture of the otpauth:// link as a QR code.
        /// </summary>
        public byte[] QrCodeImage { get; set; }
    }

    public class TwoFactorAuthenticator
    {
        /// <summary>
        /// Codes of the previous and the next 30-second step are accepted too, for clock drift.
        /// </summary>
        private static readonly VerificationWindow Window = new VerificationWindow(1, 1);

        public SetupCode GenerateSetupCode(string issuer, string accountTitle, string accountSecretKey)
        {
            var manualKey = Base32Encoding.ToString(Encoding.UTF8.GetBytes(accountSecretKey)).TrimEnd('=');
            var link = string.Format("otpauth://totp/{0}:{1}?secret={2}&issuer={0}",
                Uri.EscapeDataString(issuer), Uri.EscapeDataString(accountTitle), manualKey);
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(link, QRCodeGenerator.ECCLevel.Q))
            {
                return new SetupCode
                {
                    ManualEntryKey = manualKey,
                    QrCodeImage = new PngByteQRCode(data).GetGraphic(5)
                };
            }
        }

        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient)
        {
            if (string.IsNullOrEmpty(accountSecretKey) || string.IsNullOrEmpty(twoFactorCodeFromClient))
                return false;
            var totp = new Totp(Encoding.UTF8.GetBytes(accountSecretKey));
            return totp.VerifyTotp(twoFactorCodeFromClient.Trim(), out _, Window);
        }
    }
}
