/*
 * Backs the sales VAT page. It loads report rows through the view model, exports the grid to an
 * Excel or PDF file, and writes the rows into a chosen Access file as tax records. The Access
 * export converts and validates every row, gathers all failures into one list, and writes only
 * when every row passed. Other buttons open a message dialog for the selected rows and date range,
 * or set that range from a preset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.IO;
using Microsoft.Win32;
using Salary.Classes;
using Salary.ViewModels.Database;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Models;
using Telerik.Windows.Controls;

namespace Salary.Pages.Database
{
    /// <summary>
    ///     Interaction logic for SellVAT.xaml
    /// </summary>
    public partial class SellVAT
    {
        public SellVAT()
        {
            InitializeComponent();
        }

        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Waiting is raised before the dialog opens. The finally blocks and the last line
            // clear it, also when the dialog is cancelled.
            ViewModel.Waiting = true;
            var sfd = new SaveFileDialog { DefaultExt = ".xlsx", Filter = $"{"Excel"} files |*.{"xlsx"}|{"Portable Document Format"} files |*.{"pdf"}", FilterIndex = 1 };
            var result = sfd.ShowDialog();

            if (result == true)
            {
                // The format comes from the saved name's extension, compared exactly with its
                // leading dot, so a name ending in .xlsx is written as Excel even when the PDF
                // filter was picked.
                if (Path.GetExtension(sfd.FileName)== ".xlsx")
                {
                    try
                    {
                        // The stream is disposed when the try block ends. A failure to open or
                        // write shows an alert with fixed text followed by the exception message.
                        using var stream = sfd.OpenFile();
                        grid.ExportToXlsx(stream);
                    }
                    catch (Exception exception)
                    {
                        Alert.Show("فایل قبلاً باز شده است" + Environment.NewLine + exception.Message, "Export to Excel", this);
                    }
                    finally
                    {
                        ViewModel.Waiting = false;
                    }
                }else if (Path.GetExtension(sfd.FileName)==".pdf")
                {
                    try
                    {
                        using var stream = sfd.OpenFile();
                        grid.ExportToPdf(stream);
                    }
                    catch (Exception exception)
                    {
                        Alert.Show("فایل قبلاً باز شده است" + Environment.NewLine + exception.Message, "Export to PDF", this);
                    }
                    finally
                    {
                        ViewModel.Waiting = false;
                    }
                }
               
            }
            ViewModel.Waiting = false;
        }
        private async void BtnTTMS_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog { DefaultExt = ".mdb", Filter = $"{"Microsoft Access Files"} files |*.{"mdb"}" };

            // Waiting is raised before the open dialog, so it covers the conversion, the
            // validation and the write.
            ViewModel.Waiting = true;
            if (ofd.ShowDialog() == true)
            {
                var successful = true;
                var ttmsList = new List<TTMS>();
                var messageList = new List<TTMSError>();
                // Every row is converted even after a failure, so one run reports all invalid
                // rows. Each failed row becomes one TTMSError under its customer number and name,
                // with one detail per validation message.
                foreach (var row in ViewModel.SellVATs)
                {
                    var ttms = new TTMS();
                   (bool success, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results) = AddTTMSRow(row,ttms);
                    if (!success)
                    {
                        var message = new TTMSError
                        {
                            Number = row.CustomerNo,
                            Name = row.formal_Name,
                            Status = MessageStatus.Faild,
                            Errors = new List<TTMSErrorDetail>()
                        };
                        foreach (var error in results)
                            message.Errors.Add(new TTMSErrorDetail(error.ErrorMessage));
                       
                        successful = false;
                        messageList.Add(message);
                    }
                    // Each record is added whether or not it passed, but the list is written only
                    // when successful stayed true.
                    ttmsList.Add(ttms);
                }

                if (successful)
                {
                    // The finally block disposes the Access connection and clears Waiting. It also
                    // runs on the early return after a write error.
                    var db = new AccessDatabase(ofd.FileName);
                    try
                    {
                        await db.AddRowsAsync(ttmsList, TTMS_Type.Sell);
                    }
                    catch (Exception exception)
                    {
                        Alert.Show(exception.Message, "ذخیره فایل اکسس", this);
                        return;
                    }
                    finally
                    {
                        db.Dispose();
                        ViewModel.Waiting = false;
                    }
                }

                // If validation failed, the error dialog is shown and nothing was written. A write
                // exception has returned after its own alert, so the success message follows only
                // a successful write.
                if (messageList.Count > 0)
                {
                    var dialog = new VATTTMSErrors( messageList);
                    dialog.ShowDialog();
                }
                else
                {
                    Alert.Show("با موفقیت انجام شد", "ذخیره فایل اکسس", this);
                }
            }
            ViewModel.Waiting = false;
        }

        /// <summary>
        /// Fills the given record in place from one report row, then validates it and returns the
        /// validator's result and messages. Amounts are stored as absolute values in text, so a
        /// Total of -1500 becomes "1500". A return invoice is marked only by BargashtType 1.
        /// </summary>
        private (bool, ICollection<System.ComponentModel.DataAnnotations.ValidationResult>) AddTTMSRow(SellVATReport_Result row, TTMS ttms)
        {
            ttms.Sarjam = 0;
            ttms.IsHagholAmalKari = 0;
            ttms.BargashtType = row.IsReturnInvoice ? 1 : 0;
            ttms.KalaKhadamatName = row.GoodDescription;
            ttms.Price = Math.Abs(row.Total.Value).ToString();
            ttms.MaliatArzeshAfzoodeh = Math.Abs(row.Tax.Value).ToString();
            ttms.AvarezArzeshAfzoodeh = Math.Abs(row.Toll.Value).ToString();
            ttms.SayerAvarez = 0.ToString();
            ttms.TakhfifPrice = Math.Abs(row.Discount.Value).ToString();
            ttms.MaliatMaksoore = 0.ToString();
            // Legal persons get buyer type code 2, with the whole name in
            // KharidarLastNameSherkatName; others get code 1 and the name is split. An empty name
            // leaves the name fields unset.
            if (row.formal_IsLegalPerson)
            {
                ttms.HCKharidarTypeCode = 2;
                if (!string.IsNullOrEmpty(row.formal_Name))
                {
                     ttms.KharidarLastNameSherkatName  = row.formal_Name;
                }
            }
            else
            {
                ttms.HCKharidarTypeCode =1;
                if (!string.IsNullOrEmpty(row.formal_Name))
                {
                    // The name is split on single spaces: the first part is the first name and the
                    // rest the last name. For "Ali Reza Ahmadi", the first name becomes "Ali" and
                    // the last name becomes "Reza Ahmadi".
                    var names = row.formal_Name.Split(' ');
                    ttms.KharidarName = names[0];
                    if (names.Length >= 2)
                    {
                        // Join takes names.Length - 1 parts starting at index 1. A double space
                        // leaves an empty part, so "Ali  Ahmadi" gives the last name " Ahmadi".
                        ttms.KharidarLastNameSherkatName = string.Join(" ", names, 1, names.Length - 1);
                    }
                }
            }
            ttms.KharidarPostCode = row.formal_PostCode;
            ttms.KharidarPerCityCode = row.formal_PhoneCode;
            ttms.KharidarTell = row.formal_Phone;
            ttms.KharidarAddress = row.formal_Address;
            ttms.KharidarEconomicNO = row.formal_EconomicalCode;
            ttms.KharidarNationalCode = row.formal_NationalCode;
            ttms.StateCode =  row.formal_state_TTMS_code;
            ttms.CityCode = row.formal_city_TTMS_code;
            // DataValidator.Validate returns success and fills results through its out parameter;
            // BtnTTMS_Click turns these messages into error details.
            var saveSuccessful = Classes.Validators.DataValidator.Validate(ttms, out var results);
            return (saveSuccessful, results);
        }
        
        private void BtnMessage_Click(object sender, RoutedEventArgs e)
        {
            // The CommandParameter text is parsed as a MessageTypes name, and Enum.Parse throws on
            // text that names no member.
            if (Enum.Parse(typeof(MessageTypes), (sender as ModernButton).CommandParameter.ToString()) is MessageTypes messageType)
            {
                // The dialog gets the grid's selected rows and a two-element array holding
                // FromDate then ToDate, and it is shown modally over this window.
                Window dialog = new SendVATMessage(messageType, grid.SelectedItems, new[] { ViewModel.FromDate, ViewModel.ToDate })
                {
                    Owner = this
                };
                dialog.ShowDialog();
            }
        }

        private void BtnSelecteDate_Click(object sender, RoutedEventArgs e)
        {
            // The preset comes from the button's CommandParameter. DateOperator.GetDate returns a
            // pair that sets FromDate and ToDate in one assignment.
            if (((sender as Button).CommandParameter as SelectDates?).Value is SelectDates selectDate)
            {
                (ViewModel.FromDate, ViewModel.ToDate) = DateOperator.GetDate(selectDate);
            }
        }
    }
}
