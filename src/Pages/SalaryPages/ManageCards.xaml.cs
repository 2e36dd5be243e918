/*
 * Adds or removes one person's card record on one of two attendance devices by running a helper
 * executable, DeviceHelper32.exe, and reading its result. A single handler does the work for all
 * four buttons: it checks that the zkemkeeper COM component is registered, asks the user to
 * confirm, and checks that the executable exists. It then builds command-line arguments and runs
 * the process on a worker thread while a wait indicator is shown. The helper's output is expected
 * as JSON holding Success and Message. If that JSON cannot be parsed, the raw text is shown
 * instead. Every UI call from the worker thread goes through the Dispatcher.
 */
using DevExpress.Xpf.Core;
using FirstFloor.ModernUI.Windows.Controls;
using Newtonsoft.Json;
using Salary.Classes;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace Salary.Pages.SalaryPages
{
    public partial class ManageCards : ThemedWindow
    {
        private readonly tbl_Persons _person;
        /// <summary>
        /// Device hosts come from the constructor; the first button pair uses the first host and
        /// the second pair uses the second.
        /// </summary>
        string Device1Host, Device2Host;

        public ManageCards(tbl_Persons person, string[] deviceIPs)
        {
            _person = person ?? throw new ArgumentNullException(nameof(person));

            InitializeComponent();
            Loaded += ManageCards_Loaded;

            // The array must have at least two elements, or indexing here throws before the window
            // is shown.
            Device1Host = deviceIPs[0];
            Device2Host = deviceIPs[1];
        }

        private void ManageCards_Loaded(object sender, RoutedEventArgs e)
        {
            // نمایش اطلاعات پرسنل
            txtPersonInfo.Text = $"{_person.FullName} (شماره پرسنلی: {_person.PersonalNumber})";
        }

        /// <summary>
        /// بررسی نصب بودن zkemkeeper
        /// </summary>
        private bool IsZkemKeeperRegistered()
        {
            // Passing false means an unregistered ProgID returns null instead of throwing, so this
            // method only answers whether the COM class is registered.
            Type type = Type.GetTypeFromProgID("zkemkeeper.ZKEM", false);
            return type != null;
        }

        /// <summary>
        /// عملیات اضافه/حذف کارت
        /// </summary>
        private async Task HandleCardAsync(string host, bool isAdd)
        {
            if (!IsZkemKeeperRegistered())
            {
                ModernDialog.ShowMessage("ابتدا باید dllهای مربوطه را نصب کنید", "خطا", MessageBoxButton.OK);
                return;
            }

            string actionText = isAdd ? "تعریف" : "حذف";
            var confirm = ModernDialog.ShowMessage($"آیا از {actionText} پرسنل روی دستگاه با آدرس {host} مطمئن هستید؟",
                "", MessageBoxButton.YesNo);

            // Only an explicit No stops here; any other result continues with the operation.
            if( confirm == MessageBoxResult.No)
                return;

            // مسیر EXE فرعی (فرض: در پوشه CardReader/Interface)
            string exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CardReader", "Interface", "DeviceHelper32.exe");
            // The helper path is built from the application's base directory, so the check does
            // not depend on the current working directory.
            if (!File.Exists(exePath))
            {
                ModernDialog.ShowMessage($"فایل DeviceHelper32.exe در مسیر زیر پیدا نشد:\n{exePath}", "خطا", MessageBoxButton.OK);
                return;
            }

            // آماده‌سازی آرایه آرگومان‌ها
            string personalNumberStr = _person.PersonalNumber.ToString();
            // Backslashes are doubled before quotes are escaped, so a name like A"B is passed as
            // the single quoted argument "A\"B".
            string fullName = _person.FullName?.Replace("\\", "\\\\").Replace("\"", "\\\"");

            string arguments;
            // Add passes the number, the quoted name and the host. Delete passes the number and
            // the host, then a fixed fourth token.
            if (isAdd)
            {
                arguments = $"Add {personalNumberStr} \"{fullName}\" {host}";
            }
            else
            {
                arguments = $"Delete {personalNumberStr} {host} dummy";
            }
            Classes.SplashScreen splash = new Classes.SplashScreen(this);
            // The process is run and waited for inside Task.Run, which keeps the UI thread free
            // while the splash is shown.
            await Task.Run(() =>
            {
                try {

                    string waitText = isAdd ? "در حال تعریف پرسنل ..." : "در حال حذف پرسنل ...";
                    this.Dispatcher.Invoke(() => {
                        splash.showWaitIndicator(waitText);
                    });

                    // راه‌اندازی فرآیند
                    var psi = new ProcessStartInfo
                    {
                        FileName = exePath,
                        Arguments = arguments,
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true,
                        WorkingDirectory = Path.GetDirectoryName(exePath)
                    };
                    // With both streams redirected and no shell, the output can be read here and
                    // no console window appears.
                    using (var process = new Process { StartInfo = psi })
                    {
                        process.Start();

                        string stdOut = process.StandardOutput.ReadToEnd();
                        string stdErr = process.StandardError.ReadToEnd();

                        process.WaitForExit();

                        // The splash is closed before the result is parsed, so the result alert
                        // does not appear on top of the wait indicator.
                        this.Dispatcher.Invoke(() => {
                            splash.Close();
                        });

                        string resultMessage = "خطای نامشخص در اجرای DeviceHelper32.exe";
                        bool success = false;

                        try
                        {
                            // Standard output is preferred. Standard error is parsed only when
                            // standard output is blank, and non-JSON error text is used as the
                            // message.
                            if (!string.IsNullOrWhiteSpace(stdOut))
                            {
                                // تلاش برای پارس JSON از STDOUT
                                var deviceResult = JsonConvert.DeserializeObject<DeviceHelperResult>(stdOut);
                                if (deviceResult != null)
                                {
                                    success = deviceResult.Success;
                                    resultMessage = deviceResult.Message ?? "عملیات انجام شد.";
                                }
                            }
                            else if (!string.IsNullOrWhiteSpace(stdErr))
                            {
                                // اگر STDOUT خالی بود، از STDERR استفاده می‌کنیم
                                var deviceResult = JsonConvert.DeserializeObject<DeviceHelperResult>(stdErr);
                                // When the error text deserializes to null, the raw error text is
                                // used as the message and success stays false.
                                if (deviceResult != null)
                                {
                                    success = deviceResult.Success;
                                    resultMessage = deviceResult.Message ?? stdErr;
                                }
                                else
                                {
                                    resultMessage = stdErr;
                                }
                            }
                        }
                        catch (JsonException)
                        {
                            // در صورت خطای پارس، پیام خام را نمایش می‌دهیم
                            resultMessage = !string.IsNullOrWhiteSpace(stdOut)
                                ? stdOut
                                : (!string.IsNullOrWhiteSpace(stdErr) ? stdErr : resultMessage);
                        }

                        // Success keeps its false default unless a parsed result says otherwise,
                        // so raw or unparsed output is always titled as an error.
                        string title = success ? "موفق" : "خطا";

                        this.Dispatcher.Invoke(() => {
                            Alert.Show(resultMessage, title, this);
                        });
                    }
                }
                catch (Exception ex) {
                    // Any exception in the worker closes the splash and shows the exception
                    // message, so the indicator is never left open.
                    this.Dispatcher.Invoke(() => {
                        splash.Close();
                    });
                    this.Dispatcher.Invoke(() => {
                        Alert.Show(ex.Message, "" ,this);
                    });
                }
            });

        }
        private async void BtnAddCardDevice1_Click(object sender, RoutedEventArgs e)
        {
            await HandleCardAsync(Device1Host, true);
        }

        private async void BtnDeleteCardDevice1_Click(object sender, RoutedEventArgs e)
        {
            await HandleCardAsync(Device1Host, false);
        }


        private async void BtnAddCardDevice2_Click(object sender, RoutedEventArgs e)
        {
            await HandleCardAsync(Device2Host, true);
        }

        private async void BtnDeleteCardDevice2_Click(object sender, RoutedEventArgs e)
        {
            await HandleCardAsync(Device2Host, false);
        }


        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
    /// <summary>
    /// Shape of the helper's JSON output; the property names are mapped explicitly to Success and
    /// Message.
    /// </summary>
    public class DeviceHelperResult
    {
        [JsonProperty("Success")]
        public bool Success { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }
    }
}
