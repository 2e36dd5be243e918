/*
 * Sends each customer in the passed rows a summary of their formal sales invoices by SMS, Telegram
 * or WhatsApp, and shows each customer's progress in a status list. The caller supplies the
 * message type, the report rows and a two-element date range. Loading starts a one-shot timer
 * whose tick fills the status list and then sends row by row, awaiting each send before starting
 * the next. Closing the window cancels the shared token, which stops the loop before its next row,
 * and releases the App.KeepAlive hold taken in the constructor.
 */
using Salary.Classes;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for SendVATMessage.xaml
    /// </summary>
    public partial class SendVATMessage
    {
        /// <summary>
        /// Cancelled by Closing; Send checks it before each row and also passes it to Task.Run.
        /// </summary>
        CancellationTokenSource CancelationToken = new CancellationTokenSource();
        /// <summary>
        /// Items must be SellVATReport_Result, since Send casts each one in both of its foreach
        /// loops.
        /// </summary>
        ObservableCollection<object> Rows;
        MessageTypes MessageType;
        /// <summary>
        /// Dates[0] and Dates[1] are the start and end of the reported period, printed in every
        /// message.
        /// </summary>
        DateTime[] Dates;
        public SendVATMessage(MessageTypes messageType, ObservableCollection<object> rows, DateTime[] dates)
        {
            InitializeComponent();
            MessageType = messageType;
            Rows = rows;
            Dates = dates;
            this.Loaded += SendVATMessage_LoadedAsync;
            this.Closing += SendVATMessage_Closing;
            App.KeepAlive();
        }

        private void SendVATMessage_Closing(object sender, CancelEventArgs e)
        {
            CancelationToken.Cancel();
            App.ReleaseFromKeepAlive();
        }

        void UpdateRow(int number, MessageStatus status, string message)
        {
            // Finds the status row by customer number. It must run on the UI thread, which is why
            // code inside Task.Run goes through UpdateRowAsync instead.
            var m = ViewModel.Rows.FirstOrDefault(x => x.Number == number);
            m.Status = status;
            m.Message = message;
        }

        async Task UpdateRowAsync(int number, MessageStatus status, string message)
        {
            // Marshals the update to the window's dispatcher and completes once it has run.
            await Dispatcher.InvokeAsync(() =>
            {
                UpdateRow(number, status, message);
            });
        }

        private void SendVATMessage_LoadedAsync(object sender, RoutedEventArgs e)
        {
            ViewModel.IsBusy = true;

            // The timer fires once after one second: its tick stops the timer before sending, so
            // Send runs a single time after the window has loaded.
            var dtPublisher = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 1)
            };
            dtPublisher.Tick += DispatcherTimer_Tick;
            dtPublisher.Start();
        }

        private async void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Stop();
            await Send(CancelationToken.Token);
        }

        async Task Send(CancellationToken token)
        {
            // All rows appear as InList first; then IsBusy is cleared and the rows are sent in the
            // same order.
            foreach (SellVATReport_Result row in Rows)
                ViewModel.Rows.Add(new VATMessage() { Name = row.formal_Name, Status = MessageStatus.InList, Number = row.CustomerNo });
            ViewModel.IsBusy = false;
            foreach (SellVATReport_Result row in Rows)
            {
                var isOK = true;
                if (token.IsCancellationRequested)
                    break;
                // A row with an empty or 0 address for the chosen channel is marked failed without
                // a send attempt, and the loop moves on.
                if ((MessageType == MessageTypes.SMS && (string.IsNullOrEmpty(row.VAT_PhoneNumber) || row.VAT_PhoneNumber == "0")) ||
                    (MessageType == MessageTypes.Telegram && (string.IsNullOrEmpty(row.VAT_telegarmId) || row.VAT_telegarmId == "0")) ||
                    (MessageType == MessageTypes.Whatsapp && (string.IsNullOrEmpty(row.VAT_WhatsappNumber) || row.VAT_WhatsappNumber == "0")))
                {
                    UpdateRow(row.CustomerNo, MessageStatus.Faild, "شماره برای ارسال پیام وارد نشده است");
                    continue;
                }
                // Each send runs on the thread pool but is awaited, so customers are handled one
                // at a time; isOK is set inside the lambda and read after the await.
                await Task.Run(async () =>
                {
                    await UpdateRowAsync(row.CustomerNo, MessageStatus.InProgress, string.Empty);
                    try
                    {

                        var title = (row.formal_IsLegalPerson == true ? "شرکت محترم" : "") + " " + row.formal_Name;
                        var flowType = row.IsReturnInvoice == true ? "برگشت از فروش" : "فروش";
                        var startDate = DatabaseOperator.ConvertNumbersToPersian(DatabaseOperator.Date2Persian(Dates[0]));
                        var endDate = DatabaseOperator.ConvertNumbersToPersian(DatabaseOperator.Date2Persian(Dates[1]));
                        var count = DatabaseOperator.ConvertNumbersToPersian(row.NoOfInvoices.ToString());
                        // The absolute value is used, so a return-invoice total of -1250000 shows
                        // as 1,250,000 (in en-US grouping) before the digits are converted.
                        var price = DatabaseOperator.ConvertNumbersToPersian(Math.Abs(row.TotalAfterTax.Value).ToString("N0"));

                        // args feeds the templated SMS body, while the same values are spelled out
                        // in the free text built below, which is passed to SendMessage.Send as
                        // smsText for every channel.
                        var args = new List<string>() { title, flowType, startDate, endDate, count, price };
                        var telegramText = new StringBuilder(title);
                        telegramText.AppendLine();
                        telegramText.Append("فاکتور " + flowType + " رسمی به صورت زیر در بازه زمانی " + startDate + " تا " + endDate + " توسط این شرکت برای شما صادر شده است.");
                        telegramText.AppendLine();
                        telegramText.Append("تعداد فاکتور : " + count);
                        telegramText.AppendLine();
                        telegramText.Append("جمع کل فاکتورها : " + price + " ریال");
                        telegramText.AppendLine();
                        telegramText.AppendLine();
                        telegramText.Append($"در صورت هر گونه مغایرت آن را با حسابداری شرکت (02100000000 - داخلی 3) در میان بگذارید.");
                        telegramText.AppendLine();
                        telegramText.Append($"برای مشاهده فاکتورهای خود به ربات تلگرام شرکت مراجعه کنید.");
                        telegramText.AppendLine();
                        telegramText.AppendLine();
                        telegramText.Append($"گروه دانش بنیان نمونه");

                        var smsText = telegramText.ToString();
                        // Picks the address for the channel and parses it as a number; a
                        // non-numeric value throws and ends in the catch below.
                        long smsNo = MessageType switch
                        {
                            MessageTypes.Telegram => long.Parse(row.VAT_telegarmId),
                            MessageTypes.SMS => long.Parse(row.VAT_PhoneNumber),
                            MessageTypes.Whatsapp => long.Parse(row.VAT_WhatsappNumber),
                            _ => 0,
                        };

                        // A parsed address of 10 is never sent to; instead the row is marked
                        // Success with a note.
                        if (smsNo != 10)
                        {
                            var exitLoop = false;
                            // The loop runs once unless a Telegram flood-prevention wait is taken,
                            // in which case the same message is sent again.
                            do
                            {
                                exitLoop = true;
                                var (smsRet, telegramRet) = await SendMessage.Send(row.customerId, MessageType, smsNo, new SMSArgs(MessageBodyIds.FormalInvoice, args), smsText);
                                if (MessageType == MessageTypes.Telegram)
                                {
                                    // Every Telegram send is followed by a one-second pause,
                                    // whether it succeeded or not.
                                    await Task.Delay(1000);
                                    if (!telegramRet.IsOK)
                                    {
                                        var error = telegramRet.Error;
                                        if (error.Contains("Flood prevention"))
                                        {
                                            // The first run of digits in the error is taken as
                                            // seconds. An error holding 12 waits 12000 ms and
                                            // retries, while 30 or more seconds, or no digits at
                                            // all, marks the row failed.
                                            var str = "[0-9]+";
                                            Regex regex = new Regex(str);
                                            var matches = regex.Matches(error);
                                            if (matches.Count > 0)
                                            {
                                                var s = int.Parse(matches[0].Value);
                                                var delay = s * 1000;
                                                if (delay < 30000)
                                                {
                                                    await Task.Delay(delay);
                                                    exitLoop = false;
                                                }
                                                else
                                                    await UpdateRowAsync(row.CustomerNo, MessageStatus.Faild, error);
                                            }
                                            else
                                                await UpdateRowAsync(row.CustomerNo, MessageStatus.Faild, error);
                                        }
                                        else
                                            await UpdateRowAsync(row.CustomerNo, MessageStatus.Faild, error);
                                    }
                                    else
                                        await UpdateRowAsync(row.CustomerNo, MessageStatus.Success, "با موفقیت ارسال شد");
                                }
                                else if (MessageType == MessageTypes.SMS)
                                {
                                    if (!smsRet.Success)
                                        await UpdateRowAsync(row.CustomerNo, MessageStatus.Faild, smsRet.Message);
                                    else
                                        await UpdateRowAsync(row.CustomerNo, MessageStatus.Success, "با موفقیت ارسال شد");
                                }
                                else if (MessageType == MessageTypes.Whatsapp)
                                {

                                    // WhatsApp results come back in the second tuple element, the
                                    // same one used for Telegram.
                                    if (!telegramRet.IsOK)
                                        await UpdateRowAsync(row.CustomerNo, MessageStatus.Faild, telegramRet.Error);
                                    else
                                        await UpdateRowAsync(row.CustomerNo, MessageStatus.Success, "با موفقیت ارسال شد");
                                }
                            } while (!exitLoop);
                        }
                        else
                        {
                            await UpdateRowAsync(row.CustomerNo, MessageStatus.Success, "با مقدار 10 برای تلفن برای مشتری ارسال نشد");
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception shows an alert on the UI thread and sets isOK to false,
                        // which stops the whole batch after this row.
                        await Dispatcher.InvokeAsync(() =>
                    {
                        Alert.Show(ex.Message, "ارسال پیام فاکتورهای افزوده", this);
                    });
                        isOK = false;
                    }
                }, token);
                if (!isOK)
                    break;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
