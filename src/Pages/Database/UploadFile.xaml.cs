/*
 * Window that uploads a customer's PDF over FTP under a numeric code. The code is built from the
 * customer number, the selected document type, Persian calendar date parts and a number input. The
 * upload flow checks whether the code already exists and asks before re-uploading, then starts the
 * FTP transfer. The Ftp events report progress, errors and completion. On completion the code is
 * rebuilt to get a short URL, which is shown, copied and kept in InvoiceCode and EncryptedCode.
 * The get-code button does the same lookup without uploading.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Salary.Classes;
using Salary.Properties;

namespace Salary.Pages.Database;

public partial class UploadFile : FirstFloor.ModernUI.Windows.Controls.ModernWindow
{
    /// <summary>
    /// Every generated code begins with this number.
    /// </summary>
    private readonly int customerNo;

    /// <summary>
    /// InvoiceCode and EncryptedCode stay empty until a code is found or an upload completes. They
    /// are public, so code holding the window can read them.
    /// </summary>
    public string InvoiceCode { get; set; } = string.Empty;

    public string EncryptedCode { get; set; } = string.Empty;

    public UploadFile(int customerNo)
    {
        this.customerNo = customerNo;

        InitializeComponent();

        TextBlockCustomerNo.Text = customerNo.ToString();
    }

    private async void BtnUpload_OnClick(object sender, RoutedEventArgs e)
    {
        var dlg = new OpenFileDialog();

        dlg.Filter = "PDF files (*.pdf)|*.pdf";
        dlg.FilterIndex = 0;
        dlg.FileName = string.Empty;
        dlg.InitialDirectory =
            Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        // A cancelled file dialog leaves the window unchanged.
        if (dlg.ShowDialog() == true)
            try
            {
                waiting.IsActive = true;
                // The plain code becomes the remote file name, the name FactorIsExists looks for.
                var (exist, _, fileName, enCode) = await GetCode();
                // If a file already exists under this code, answering No clears the indicator and
                // stops before any FTP work.
                if (exist)
                {
                    var res =
                        FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage(
                            "فایل قبلاً بارگذاری شده است. آیا مایل به بارگذاری مجدد هستید؟", string.Empty,
                            MessageBoxButton.YesNo);
                    if (res == MessageBoxResult.No)
                    {
                        waiting.IsActive = false;
                        return;
                    }
                }

                // The inner catch reports failures in setting up or starting the transfer under
                // "FTP". The outer catch reports GetCode failures under "URL Shortener".
                try
                {
                    var ftp = new Ftp(Properties.Settings.Default.FTPInvoiceServer,
                        Properties.Settings.Default.FTPInvoiceUserName,
                        Properties.Settings.Default.FTPInvoicePassword);
                    // After a successful start, the indicator stays active until Ftp_Complete or
                    // Ftp_Error clears it and re-enables the button.
                    ftp.ProgressChanged += Ftp_ProgressChanged;
                    ftp.Complete += Ftp_Complete;
                    ftp.Error += Ftp_Error;

                    TextBoxCode.Text = string.Empty;
                    TextBoxUrl.Text = string.Empty;
                    BtnUpload.IsEnabled = false;
                    // The remote name is the code plus ".pdf", for example "1231345.pdf".
                    await ftp.UploadFile($"{fileName}.pdf", dlg.FileName, string.Empty);
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "FTP", this);
                    waiting.IsActive = false;
                }
            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, "URL Shortener", this);
                waiting.IsActive = false;
            }
    }

    private void Ftp_Error(string error)
    {
        Alert.Show(error, string.Empty, this);
        // An error resets progress to zero and lets the user try again.
        PbProgress.Value = 0;
        TbProgress.Text = "0";
        BtnUpload.IsEnabled = true;
        waiting.IsActive = false;
    }

    private async void Ftp_Complete(string error)
    {
        try
        {
            // The FTP reply 226 marks a finished transfer. Any other reply text resets progress
            // and is shown as an error.
            if (error.StartsWith("226"))
            {
                // GetCode runs again after the upload, so the existence check now succeeds and
                // yields the short URL for the stored file.
                var (_, shortUrl, fileName, encode) = await GetCode();

                TextBoxCode.Text = fileName;
                TextBoxUrl.Text = shortUrl;
                MyClipboard.SetText(shortUrl);
                InvoiceCode = fileName;
                EncryptedCode = encode;
            }
            else
            {
                PbProgress.Value = 0;
                TbProgress.Text = "0";
                Alert.Show(error, string.Empty, this);
            }
        }
        catch (Exception ex)
        {
            PbProgress.Value = 0;
            TbProgress.Text = "0";
            Alert.Show(ex.Message, "URL Shortener", this);
        }
        finally
        {
            BtnUpload.IsEnabled = true;
            waiting.IsActive = false;
        }
    }

    private void Ftp_ProgressChanged(int percent)
    {
        PbProgress.Value = percent;
        TbProgress.Text = percent.ToString();
    }

    /// <summary>
    /// Builds the code from the current inputs. Example: customer 123 with Factor selected gives
    /// "1231". Outside deposits, the Persian year modulo 10 follows (1403 gives "3"), then the
    /// number 45, giving "1231345". A deposit instead appends the year modulo 100 unpadded, then
    /// two-digit month and day, then the number: 1403/05/09 with number 7 gives "1232305097".
    /// </summary>
    private async Task<(bool exist, string shortUrl, string fileName, string enCode)> GetCode()
    {
        var fileName = customerNo.ToString();
        var shortUrl = string.Empty;

        // Checked in this order: Factor 1, Invoice 0, Deposit 2, and 4 when none is selected.
        if (RadioButtonFactor.IsChecked == true)
            fileName += "1";
        else if (RadioButtonInvoice.IsChecked == true)
            fileName += "0";
        else if (RadioButtonDeposit.IsChecked == true)
            fileName += "2";
        else
            fileName += "4";

        // The date parts come from the local clock through the Persian calendar.
        var cal = new PersianCalendar();
        if (RadioButtonDeposit.IsChecked == true)
            fileName += $"{cal.GetYear(DateTime.Now) % 100}{cal.GetMonth(DateTime.Now):00}{cal.GetDayOfMonth(DateTime.Now):00}{NumericInputNo.Value}";
        else
        {
            fileName += (cal.GetYear(DateTime.Now) % 10).ToString();
            fileName += $"{NumericInputNo.Value}";
        }

        var enc = await Encryptor.Encrypt(fileName);
        // long.Parse throws when the code is too long for a long, and the callers' catch blocks
        // report it.
        if (await Ftp.FactorIsExists(long.Parse(fileName)))
        {
            // A short URL is requested only for an existing file. Otherwise shortUrl stays empty.
            var (url, _) = await UrlShortener.ShortenFactor(enc);
            return (true, url, fileName, enc);
        }

        return (false, shortUrl, fileName, enc);
    }

    private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private async void BtnGetCode_OnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            waiting.IsActive = true;
            var (exist, shortUrl, fileName, enCode) = await GetCode();
            // A found code fills both boxes, copies the URL and sets the public properties.
            // Otherwise the boxes are cleared and an alert says nothing was uploaded for this
            // selection.
            if (exist)
            {
                TextBoxCode.Text = fileName;
                TextBoxUrl.Text = shortUrl;
                MyClipboard.SetText(shortUrl);
                InvoiceCode = fileName;
                EncryptedCode = enCode;
            }
            else
            {
                TextBoxCode.Text = string.Empty;
                TextBoxUrl.Text = string.Empty;
                Alert.Show("فایلی برای این انتخاب شما بارگذاری نشده است", string.Empty, this);
            }
        }
        catch (Exception ex)
        {
            Alert.Show(ex.Message, "URL Shortener", this);
        }
        finally
        {
            waiting.IsActive = false;
        }
    }
}
