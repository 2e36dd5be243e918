/*
 * Shows a window that works through a list of invoice headers one at a time, either sending each
 * to the tax service through TaxData or inquiring about an earlier send, and shows each row's
 * outcome in the view model. The constructor stores the rows and the mode and wires Loaded and
 * Closing. Loaded starts a one-second DispatcherTimer whose first tick stops it and runs Send.
 * Send lists every row as InList, then calls SendTaxInvoice or InqueryTaxInvoice for each header
 * in turn; an empty Message list means success. Both methods change FormalInvoiceSendToTax and the
 * header flags through one shared Database context and raise ListChanged after a successful save,
 * and Closing cancels the shared token so the loop stops at its next check.
 */
using FirstFloor.ModernUI.Windows.Controls;
using OMEGA.TaxCollection;
using Salary.Classes;
using Salary.Properties;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for SendTaxInvoiceMessage.xaml
    /// </summary>
    public partial class SendTaxInvoiceMessage : ModernWindow
    {
        #region Variables
        /// <summary>
        /// Raised with (header Id, IsSentToTax, IsConfirmedTax) after each successful save, so a
        /// listener can refresh that header's flags.
        /// </summary>
        public event Action<int, bool, bool> ListChanged;
        /// <summary>
        /// One source per window; Closing cancels it, and Send, SendTaxInvoice and
        /// InqueryTaxInvoice check its token between database and service steps.
        /// </summary>
        private CancellationTokenSource CancelationToken = new CancellationTokenSource();
        /// <summary>
        /// Static, so it is shared by every instance: Loaded sets it, Closing clears it, and
        /// CanOpen reads it.
        /// </summary>
        private static bool IsOpened;
        List<IFormalInvoiceHeader> Rows;
        /// <summary>
        /// A single context lives as long as the window; every lookup, Add, Remove and save for all
        /// rows goes through it.
        /// </summary>
        DatabaseEntities Database;
        TaxInvoiceTypes TaxInvoiceType;
        TaxData TaxData;
        /// <summary>
        /// True runs SendTaxInvoice for every row; false runs InqueryTaxInvoice.
        /// </summary>
        bool SendAndInqueryInvoice;
        #endregion

        #region Constructors
        public SendTaxInvoiceMessage(bool sendAndInqueryInvoice, List<IFormalInvoiceHeader> rows, TaxInvoiceTypes invoiceType = TaxInvoiceTypes.Normal)
        {
            InitializeComponent();
            Database = new DatabaseEntities();
            SendAndInqueryInvoice = sendAndInqueryInvoice;
            Rows = rows;
            var company = Classes.User.CurrentCompany;
            // Built once from the current company's memory id, private key and certificate, then
            // reused for every send and inquiry in this window.
            TaxData = new TaxData(company.TaxMemoryId, company.PrivateKeyBase64, company.CertificateBase64);
            TaxInvoiceType = invoiceType;
            Loaded += SendTaxInvoiceMessage_LoadedAsync;
            Closing += SendTaxInvoiceMessage_Closing;
            // Paired with App.ReleaseFromKeepAlive in the Closing handler.
            App.KeepAlive();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Callers check this before constructing the window; while IsOpened is set it shows an
        /// alert and returns false.
        /// </summary>
        public static bool CanOpen()
        {
            if (IsOpened)
            {
                Alert.Show("این پنجره قبلا باز شده است", "ارسال به سامانه مودیان");
                return false;
            }
            return true;
        }

        private void SendTaxInvoiceMessage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling makes a running Send return at its next token check instead of carrying
            // on after the window closes.
            CancelationToken.Cancel();
            App.ReleaseFromKeepAlive();
            IsOpened = false;
        }

        private void UpdateRow(int number, MessageStatus status, List<Message> message)
        {
            // Rows are matched on InvoiceNumber, which Send fills from ShownId; if no row matches,
            // FirstOrDefault gives null and the next line throws, and with duplicate numbers only
            // the first row changes.
            var row = ViewModel.Rows.FirstOrDefault(x => x.InvoiceNumber == number);
            row.Status = status;
            row.Message = message;
        }

        /// <summary>
        /// Runs UpdateRow on the dispatcher thread through Dispatcher.InvokeAsync, for callers that
        /// are not already on the UI thread.
        /// </summary>
        private async Task UpdateRowAsync(int number, MessageStatus status, List<Message> message)
        {
            await Dispatcher.InvokeAsync(() =>
            {
                UpdateRow(number, status, message);
            });
        }

        /// <summary>
        /// The work is deferred: Send begins on the timer's first tick, one second after load, and
        /// still runs on the UI thread.
        /// </summary>
        private void SendTaxInvoiceMessage_LoadedAsync(object sender, RoutedEventArgs e)
        {
            ViewModel.IsBusy = true;
            IsOpened = true;
            DispatcherTimer DispatcherTimerStartup = new DispatcherTimer()
            {
                Interval = new TimeSpan(0, 0, 1),
            };
            DispatcherTimerStartup.Tick += DispatcherTimer_Tick;

            DispatcherTimerStartup.Start();
        }

        /// <summary>
        /// Stopping the timer first makes it fire only once, so Send runs a single time.
        /// </summary>
        private async void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Stop();
            await Send(CancelationToken.Token);
        }

        /// <summary>
        /// Returns an empty list on success. Otherwise the codes are "6" for cancelled, "5" for a
        /// rule that stops the send, "0" for each save message, "1" for an exception from the send
        /// or the save, and "2" for any exception outside the inner try.
        /// </summary>
        async Task<List<Message>> SendTaxInvoice(int headerId, TaxInvoiceTypes invoiceType, CancellationToken cancellationToken)
        {
            // Stays null except for amendments, where it takes the TaxId of the earlier Normal
            // send.
            string referenceSerial = null;
            List<Message> errors = new List<Message>();
            try
            {
                var company = User.CurrentCompany;

                // Gets every earlier send of this header, of any type; the checks below use this
                // list to decide whether the send may go ahead.
                var sendTaxes = await Database.FormalInvoiceSendToTax.Where(x => x.fkHeaderId == headerId).ToListAsync(cancellationToken);
                if (cancellationToken.IsCancellationRequested)
                    return new List<Message>()
                    {
                        new Message()
                        {
                            Code="6",
                            Text="لغو شده است",
                        }
                    };

                // A send that is still waiting for an inquiry blocks any new send of the header,
                // whatever its type.
                if (sendTaxes.Any(x => x.IsInqueried == false))
                {
                    errors.Add(new Message()
                    {
                        Code = "5",
                        Text = "این صورت‌حساب ارسال استعلام نشده دارد. ابتدا آن را استعلام کنید"
                    });
                    return errors;
                }

                // The tax id and internal number must already exist for this header and type;
                // fkTypeId is compared after a cast to the enum.
                var invoiceNumber = await Database.tTaxInvoiceNumbers.FirstOrDefaultAsync(x => x.fkHeaderId == headerId && (TaxInvoiceTypes)x.fkTypeId == invoiceType);
                if (invoiceNumber == null)
                {
                    errors.Add(new Message()
                    {
                        Code = "5",
                        Text = "شماره فاکتور یافت نشد"
                    });
                    return errors;
                }

                // A Normal invoice may be sent only once per header; any earlier Normal send stops
                // it.
                if (invoiceType == TaxInvoiceTypes.Normal)
                {
                    if (sendTaxes.Any(x => x.fkTypeId == (int)TaxInvoiceTypes.Normal))
                    {
                        errors.Add(new Message()
                        {
                            Code = "5",
                            Text = "این صورت‌حساب قبلا ارسال شده است",
                        });
                        return errors;
                    }
                }
                // Amendments need an earlier Normal send. For example, if the Normal send is
                // stored with TaxId T, an AmendmentOfTaxable goes out with ReferenceSerial T.
                if ((invoiceType == TaxInvoiceTypes.AmendmentOfTaxable) ||
                    (invoiceType == TaxInvoiceTypes.AmendmentOfNotTaxable))
                {
                    var x = sendTaxes.FirstOrDefault(y => y.fkTypeId == (int)TaxInvoiceTypes.Normal);
                    if (x == null)
                    {
                        errors.Add(new Message()
                        {
                            Code = "5",
                            Text = "صورت‌حساب مرجع ارسال نشده است"
                        });
                        return errors;
                    }
                    referenceSerial = x.TaxId;
                }
                // A Return is refused if the header already has a send of any type.
                if (invoiceType == TaxInvoiceTypes.Return && sendTaxes.Count > 0)
                {
                    errors.Add(new Message()
                    {
                        Code = "5",
                        Text = "این صورت‌حساب قبلا ارسال شده است"
                    });
                    return errors;
                }

                // The totals function gets flags for Return and AmendmentOfNotTaxable. If no row
                // matches the header, header is null and the initializer below throws, which ends
                // in the outer catch as code "2".
                var header = await Database.FormalInvoiceTotalForTax(
                    company.Id,
                    invoiceType == TaxInvoiceTypes.Return,
                    invoiceType == TaxInvoiceTypes.AmendmentOfNotTaxable)
                    .FirstOrDefaultAsync(x => headerId == x.fkHeaderID, cancellationToken);
                var dbInvoice = await Database.FormalFactorHeaders.
                    FirstOrDefaultAsync(x => x.Id == headerId);

                if (cancellationToken.IsCancellationRequested)
                    return new List<Message>()
                    {
                        new Message()
                        {
                            Code="6",
                            Text="لغو شده است",
                        }
                    };
                // Discount and Tax are cast to long, so any fraction is dropped; the other totals
                // are passed with .Value and throw if null.
                TaxInvoiceHeader invoice = new TaxInvoiceHeader()
                {
                    ReferenceSerial = referenceSerial,
                    BuyerEconomicCode = header.BuyerEconomicCode,
                    BuyerType = header.formal_IsLegalPerson ? TaxBuyerType.Legal : TaxBuyerType.Private,
                    Date = header.Date,
                    InvoiceType = invoiceType,
                    SellerEconomicCode = company.EconomicalNo,
                    AmountBeforeDiscount = header.Total.Value,
                    Discount = (long)header.Discount.Value,
                    AmountAfterDiscount = header.BeforeTaxTotal.Value,
                    VATAmount = (long)header.Tax.Value,
                    TotalAmount = header.TotalAfterTax.Value,
                    TaxId = invoiceNumber.TaxId,
                    InternalInvoiceNumber = invoiceNumber.InternalInvoiceNumber,
                    InvoicePattern = (InvoicePatterns)dbInvoice.InvoicePattern,
                    PaymentType = (InvoicePaymentTypes)dbInvoice.PaymentType,

                };
                // For agreement invoices the agreement's tax id is read from a separate
                // WorkTimeDatabaseEntities context; a missing agreement or empty TaxId throws
                // here, and the outer catch reports only the generic code "2" message.
                if (invoice.InvoicePattern == InvoicePatterns.Agreement)
                {
                    var agreementId = dbInvoice.AgreementId;
                    var db = await new WorkTimeDatabaseEntities().tAgreements.FirstOrDefaultAsync(x => x.Id == agreementId);
                    if (db == null)
                    {
                        throw new Exception("قرارداد یافت نشد");
                    }
                    if (string.IsNullOrEmpty(db.TaxId))
                    {
                        throw new Exception("کد سامانه مودیان قرارداد وارد نشده است");
                    }
                    invoice.AgreementTaxId = db.TaxId;
                }
                // The list is attached before it is filled; invoice.Body holds the same list, so
                // the lines added below appear on the invoice.
                List<TaxInvoiceBody> invoiceBody = new List<TaxInvoiceBody>();
                invoice.Body = invoiceBody;
                var rows = await Database.FormalFactorsReport.Where(x => x.fkHeaderID == header.fkHeaderID).ToListAsync(cancellationToken);
                if (cancellationToken.IsCancellationRequested)
                    return new List<Message>()
                    {
                        new Message()
                        {
                            Code="6",
                            Text="لغو شده است",
                        }
                    };
                foreach (var row in rows)
                {
                    // Each report row becomes one body line; VATRate is taxCoef times 100 (0.09
                    // gives 9), and the measurement unit id is sent as a string.
                    invoiceBody.Add(new TaxInvoiceBody()
                    {
                        AmountAfterDiscount = row.TotalBeforeTax.Value,
                        AmountBeforeDiscount = row.Total.Value,
                        Discount = (long)row.Discount,
                        Fee = (decimal)row.Phi,
                        GoodTaxDescription = row.TaxSST,
                        GoodTaxId = row.TaxSSTID,
                        TotalAmount = (long)row.TotalAfterTax.Value,
                        UnitAmount = (decimal)row.Count,
                        UnitOfMeasurement = row.fkMeasurementUnitId.ToString(),
                        VATAmount = (long)row.VAT_Tax.Value,
                        VATRate = (decimal)(row.taxCoef * 100),
                    });
                }
                // Only failures of SendInvoiceAsync and of the save below get their own text: code
                // "1", plus a second entry for the inner exception when there is one.
                try
                {
                    var data = await TaxData.SendInvoiceAsync(invoice);
                    // The new record starts with IsInqueried false, which blocks further sends of
                    // the header until an inquiry succeeds.
                    FormalInvoiceSendToTax db = new FormalInvoiceSendToTax()
                    {
                        fkHeaderId = header.fkHeaderID,
                        fkTypeId = (int)invoice.InvoiceType,
                        RefrenceNumber = data.RefrenceNumber,
                        TaxId = data.TaxId,
                        UID = data.UID,
                        IsInqueried = false
                    };
                    Database.FormalInvoiceSendToTax.Add(db);

                    // The header counts as sent but stays unconfirmed until InqueryTaxInvoice sees
                    // a success.
                    dbInvoice.IsSentToTax = true;
                    dbInvoice.IsConfirmedTax = false;
                    // If the save fails, each of its messages becomes a code "0" entry and
                    // ListChanged is not raised.
                    DatabaseError saveResult = await DatabaseOperator.SaveDatabaseAndGetMessages(Database);
                    if (!saveResult.Success)
                    {
                        errors.AddRange(saveResult.Messages.Select(x => new Message()
                        {
                            Text = x,
                            Code = "0"
                        }));
                        return errors;
                    }
                    ListChanged?.Invoke(dbInvoice.Id, dbInvoice.IsSentToTax, dbInvoice.IsConfirmedTax);
                }
                catch (Exception er)
                {
                    errors.Add(new Message()
                    {
                        Text = er.Message,
                        Code = "1"
                    });
                    if (er.InnerException != null)
                    {
                        errors.Add(new Message()
                        {
                            Text = er.InnerException.Message,
                            Code = "1"
                        });
                    }
                }
            }
            catch
            {
                // The caught exception is discarded; only the fixed code "2" message comes back.
                errors.Add(
                    new Message()
                    {
                        Text = "خطا در ارتباط با پایگاه‌داده",
                        Code = "2"
                    });
            }
            return errors;
        }

        /// <summary>
        /// Returns an empty list on success, using the same code scheme as SendTaxInvoice, plus any
        /// codes returned by the service.
        /// </summary>
        async Task<List<Message>> InqueryTaxInvoice(int headerId, TaxInvoiceTypes invoiceType, CancellationToken cancellationToken)
        {
            List<Message> errors = new List<Message>();
            try
            {
                // Picks a send of this header that has not been inquired yet; the query sets no
                // order, so if there are several, which one it returns is not defined.
                var sendTax = await Database.FormalInvoiceSendToTax.
                    Where(x => x.fkHeaderId == headerId && x.IsInqueried == false).
                    FirstOrDefaultAsync(cancellationToken);
                var dbInvoice = await Database.FormalFactorHeaders.
                    FirstOrDefaultAsync(x => x.Id == headerId);
                if (cancellationToken.IsCancellationRequested)
                    return new List<Message>()
                    {
                        new Message()
                        {
                            Code="6",
                            Text="لغو شده است",
                        }
                    };
                // Nothing to inquire returns a code "5" message, so Send shows the row as failed.
                if (sendTax == null)
                {
                    return new List<Message>()
                    {
                        new Message()
                        {
                            Code="5",
                            Text="صورت‌حساب به استعلام نیاز ندارد"
                        }
                    };
                }
                try
                {
                    // The result object goes into InquiryInvoiceAsync, and its Status and Errors
                    // are read from it after the call.
                    InquiryResult inquery = new InquiryResult()
                    {
                        RefrenceNumber = sendTax.RefrenceNumber,
                        TaxId = sendTax.TaxId,
                        UID = sendTax.UID,
                    };
                    var data = await TaxData.InquiryInvoiceAsync(inquery);
                    // A false result changes nothing and returns a single code "5" message.
                    if (data)
                    {
                        // On Failed the send record is removed and both flags are cleared, so the
                        // header can be sent again; the service's errors keep their own codes.
                        if (inquery.Status == InquerySatatus.Failed)
                        {
                            Database.FormalInvoiceSendToTax.Remove(sendTax);
                            errors.AddRange(inquery.Errors.Select(x => new Message()
                            {
                                Code = x.Code,
                                Text = x.Message
                            }));
                            dbInvoice.IsSentToTax = false;
                            dbInvoice.IsConfirmedTax = false;
                            // Service error code "300101" gets extra guidance added to its text.
                            var newMessage = errors.FirstOrDefault(x => x.Code == "300101");
                            if (newMessage != null)
                            {
                                newMessage.Text += " شماره مالیاتی جدید دریافت کرده و مجدد مراحل را ادامه دهید";
                            }
                        }
                        else if (inquery.Status == InquerySatatus.InProgress)
                        {
                            // On InProgress the record stays pending so a later inquiry can try
                            // again; if the service returns no errors, the row will show as
                            // successful.
                            errors.AddRange(inquery.Errors.Select(x => new Message()
                            {
                                Code = x.Code,
                                Text = x.Message
                            }));
                        }
                        else if (inquery.Status == InquerySatatus.Success)
                        {
                            // On success the record is marked as inquired, which allows new sends
                            // for the header, and the header is confirmed.
                            sendTax.IsInqueried = true;
                            dbInvoice.IsConfirmedTax = true;
                        }
                        // Saves whatever status came back, including InProgress, where nothing may
                        // have changed.
                        DatabaseError saveResult = await DatabaseOperator.SaveDatabaseAndGetMessages(Database);
                        if (!saveResult.Success)
                        {
                            errors.AddRange(saveResult.Messages.Select(x => new Message()
                            {
                                Text = x,
                                Code = "0"
                            }));
                            return errors;
                        }
                        ListChanged?.Invoke(dbInvoice.Id, dbInvoice.IsSentToTax, dbInvoice.IsConfirmedTax);
                    }
                    else
                    {
                        errors.Add(new Message()
                        {
                            Code = "5",
                            Text = "امکان استعلام صورت‌حساب وجود ندارد"
                        });
                    }
                }
                catch (Exception er)
                {
                    errors.Add(new Message()
                    {
                        Text = er.Message,
                        Code = "1"
                    });
                    if (er.InnerException != null)
                    {
                        errors.Add(new Message()
                        {
                            Text = er.InnerException.Message,
                            Code = "1"
                        });
                    }
                }
            }
            catch
            {
                errors.Add(
                    new Message()
                    {
                        Text = "خطا در ارتباط با پایگاه‌داده",
                        Code = "2"
                    });
            }
            return errors;
        }

        /// <summary>
        /// Runs on the UI thread. It first adds every row as InList, then handles the headers one
        /// by one, awaiting each before starting the next.
        /// </summary>
        async Task Send(CancellationToken token)
        {
            ViewModel.IsBusy = true;
            foreach (var row in Rows)
            {
                ViewModel.Rows.Add(new TaxInvoiceMessage()
                {
                    Status = MessageStatus.InList,
                    Customer = row.CampanyName,
                    Date = row.Date,
                    InvoiceNumber = row.ShownId
                });
            }
            ViewModel.IsBusy = false;
            foreach (var row in Rows)
            {
                // The row is marked InProgress before the token check, so after cancellation it
                // stays InProgress.
                UpdateRow(row.ShownId, MessageStatus.InProgress, null);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                List<Message> errors = new List<Message>();
                // The result replaces the empty list created above.
                if (SendAndInqueryInvoice)
                    errors = await SendTaxInvoice(row.Id, TaxInvoiceType, token);
                else
                    errors = await InqueryTaxInvoice(row.Id, TaxInvoiceType, token);
                // After cancellation the returned messages, including code "6", are never shown.
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // An empty list shows Success; any message at all, even one from an InProgress
                // inquiry, shows Faild.
                if (errors.Count == 0)
                {
                    UpdateRow(row.ShownId, MessageStatus.Success, null);
                }
                else
                {
                    UpdateRow(row.ShownId, MessageStatus.Faild, errors);
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing the window runs the Closing handler, which cancels any work that is running.
            Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion
    }
}
