/*
 * Loads a buy-VAT report through the view model, exports the selected tab's grid to Excel or PDF,
 * and writes the report rows into an Access file the user picks. For the Access export, AddTTMSRow
 * maps each report row onto a TTMS record and validates it, and AddErrorToList records each
 * failure per customer. Rows without brokerage are handled before rows with brokerage, so a
 * customer already reported from the first set is not reported again from the second. The rows are
 * written only when no failure was recorded; otherwise the errors window lists the failures. The
 * date buttons set the view model's date range from a preset.
 */
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Salary.Classes;
using Salary.Classes.Validators;
using Salary.Models;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Data.Entity;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;


namespace Salary.Pages.Database
{
    public partial class BuyVAT : ModernWindow
    {
        #region Core
        public BuyVAT()
        {
            InitializeComponent();
        }
        #endregion
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Asks the view model to reload its data; the export buttons work on whatever it holds
            // afterwards.
            await ViewModel.FillData();
        }

        #region Events
        #region Database

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = ".xlsx";
            // String.Format fills the placeholders to give "Excel files |*.xlsx|Portable Document
            // Format files |*.pdf"; FilterIndex is 1-based, so Excel is offered first.
            dialog.Filter = String.Format("{1} files |*.{0}|{3} files |*.{2}", "xlsx", "Excel", "pdf", "Portable Document Format");
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == true)
            {
                // The chosen file's extension picks the format; a name ending in anything other
                // than these two strings writes nothing.
                if (System.IO.Path.GetExtension(dialog.FileName) == ".xlsx")
                {
                    try
                    {
                        using (var output = dialog.OpenFile())
                        {
                            // Tab 0 exports grid; every other tab exports grid2.
                            if (tabControl.SelectedIndex == 0)
                            {
                                grid.ExportToXlsx(output);
                            }
                            else
                            {
                                grid2.ExportToXlsx(output);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure opening or writing the file is shown with the exception text
                        // appended to a fixed message.
                        Alert.Show("فایل قبلاً باز شده است" + Environment.NewLine + ex.Message, "Export to Excel", this);
                    }
                    finally
                    {
                        ViewModel.Waiting = false;
                    }
                }
                else if (Path.GetExtension(dialog.FileName) == ".pdf")
                {
                    try
                    {
                        using (var stream = dialog.OpenFile())
                        {
                            if (tabControl.SelectedIndex == 0)
                            {
                                grid.ExportToPdf(stream);
                            }
                            else
                            {
                                grid2.ExportToPdf(stream);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Alert.Show("فایل قبلاً باز شده است" + Environment.NewLine + ex.Message, "Export to PDF", this);
                    }
                    finally
                    {
                        ViewModel.Waiting = false;
                    }
                }
            }
            // Also clears Waiting when the dialog was cancelled and neither branch ran.
            ViewModel.Waiting = false;
        }

        private async void BtnTTMS_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                DefaultExt = ".mdb",
                Filter = String.Format("{1} files |*.{0}", "mdb", "Microsoft Access Files"),
            };

            // Waiting is set before the dialog opens and cleared at the end, also when the user
            // cancels the dialog.
            ViewModel.Waiting = true;
            if (dialog.ShowDialog() == true)
            {
                // Holds customers whose no-brokerage row failed, so the brokerage loop does not
                // add a second error entry for them.
                var customersWithNoBrokerage = new List<int>();
                // ok turns false whenever an error entry is added; while it is false nothing is
                // written to Access.
                var ok = true;
                List<TTMS> ttms = new List<TTMS>();
                var messageList = new List<TTMSError>();
                foreach (BuyVATReport_Result item in ViewModel.BuyVATsNoBrokerage)
                {
                    TTMS t = new TTMS();

                    var reslt = AddTTMSRow(item, t, false);
                    var o = reslt.Item1;
                    var results = reslt.Item2;
                    if (o == false)
                    {
                        AddErrorToList(item, results, messageList);
                        ok = false;
                        customersWithNoBrokerage.Add(item.CustomerNo);

                    }
                    // Every row is collected, valid or not; the collection is written only if ok
                    // is still true after both loops.
                    ttms.Add(t);
                }
                foreach (BuyVATReport_Result item in ViewModel.BuyVATsHasBrokerage)
                {

                    TTMS t = new TTMS();

                    var reslt = AddTTMSRow(item, t, true);
                    var o = reslt.Item1;
                    var results = reslt.Item2;
                    if (o == false)
                    {
                        // Example: if customer 42 fails in both sets, it gets one error entry,
                        // from the first loop. A customer that fails only in the brokerage set
                        // gets its own entry and also blocks the write.
                        if (!customersWithNoBrokerage.Contains(item.CustomerNo))
                        {
                            AddErrorToList(item, results, messageList);
                            ok = false;
                        }
                    }
                    ttms.Add(t);
                }
                if (ok)
                {
                    // The database is opened on the chosen file and disposed in the finally block,
                    // whether the write succeeds or throws.
                    AccessDatabase db = new AccessDatabase(dialog.FileName);
                    try
                    {
                        await db.AddRowsAsync(ttms, TTMS_Type.Buy);
                    }
                    catch (Exception ex)
                    {
                        Alert.Show(ex.Message, "ذخیره فایل اکسس", this);
                        // Returning skips the success alert below; the finally block still
                        // disposes the database and clears Waiting first.
                        return;
                    }
                    finally
                    {
                        db.Dispose();
                        ViewModel.Waiting = false;
                    }

                }
                // The success alert appears only when there were no validation errors and the
                // Access write succeeded; a failed write has returned after its own error alert.
                if (messageList.Count > 0)
                {
                    // The list has entries exactly when ok was false, so nothing was written; the
                    // window lists each failing customer with its messages.
                    VATTTMSErrors errors = new VATTTMSErrors(messageList);
                    errors.ShowDialog();
                }
                else
                {

                    Alert.Show("با موفقیت انجام شد", "ذخیره فایل اکسس", this);
                }
            }
            ViewModel.Waiting = false;
        }
        /// <summary>
        /// Builds one failed entry for the row's customer, with one detail per validation message,
        /// and appends it to messageList; an empty results collection still yields an entry with no
        /// details.
        /// </summary>
        private void AddErrorToList(BuyVATReport_Result row, ICollection<ValidationResult> results, List<TTMSError> messageList)
        {
            TTMSError customerError = new TTMSError()
            {
                Number = row.CustomerNo,
                Name = row.formal_Name,
                Status = MessageStatus.Faild,
                Errors = new List<TTMSErrorDetail>()
            };
            foreach (var result in results)
            {
                customerError.Errors.Add(new TTMSErrorDetail(result.ErrorMessage));
            }



            messageList.Add(customerError);

        }
        /// <summary>
        /// Fills the given ttms from the row and validates it with DataValidator, returning the
        /// outcome and its messages; the caller keeps ttms in its output list whatever the outcome.
        /// </summary>
        private (bool, ICollection<ValidationResult>) AddTTMSRow(BuyVATReport_Result row, TTMS ttms, bool hasBrokerage)
        {

            // Customer number 1 gets Sarjam 1 and none of the buyer fields set in the block
            // further down; every other customer gets Sarjam 0.
            if (row.CustomerNo == 1)
            {
                ttms.Sarjam = 1;
            }

            else
            {
                ttms.Sarjam = 0;
            }
            // IsHagholAmalKari records which of the view model's two row sets the row came from.
            if (hasBrokerage)
            {
                ttms.IsHagholAmalKari = 1;
            }

            else
            {
                ttms.IsHagholAmalKari = 0;
            }
            ttms.KalaKhadamatName = row.GoodDescription;
            ttms.BargashtType = 0;
            // Amounts are stored as their ToString() text; SayerAvarez and MaliatMaksoore are
            // always the text "0".
            ttms.Price = row.Total.ToString();
            ttms.MaliatArzeshAfzoodeh = row.Tax.ToString();
            ttms.AvarezArzeshAfzoodeh = row.Charges.ToString();
            ttms.SayerAvarez = 0.ToString();
            ttms.TakhfifPrice = row.Discount.ToString();
            ttms.MaliatMaksoore = 0.ToString();
            

            // Buyer details are copied only for customers other than number 1.
            if (row.CustomerNo != 1)
            {
                if (row.formal_IsLegalPerson)
                {
                    // Legal persons get type code 2, and the whole formal_Name goes into
                    // KharidarLastNameSherkatName; KharidarName is left unset.
                    ttms.HCKharidarTypeCode = 2;
                    if (!string.IsNullOrEmpty(row.formal_Name))
                    {
                        ttms.KharidarLastNameSherkatName = row.formal_Name;
                    }
                }

                else
                {
                    // Natural persons get type code 1, and their name is split into first and last
                    // name below.
                    ttms.HCKharidarTypeCode = 1;
                    if (!string.IsNullOrEmpty(row.formal_Name))
                    {
                        // The first space-separated word is the first name and the rest the last
                        // name: "Ali Reza Ahmadi" gives first name "Ali" and last name "Reza
                        // Ahmadi".
                        string[] name = row.formal_Name.Split(' ');
                        ttms.KharidarName = name[0];
                        // A one-word name leaves the last name unset.
                        if (name.Length >= 2)
                        {
                            ttms.KharidarLastNameSherkatName = string.Join(" ", name, 1, name.Length - 1);
                        }

                    }

                }

                ttms.KharidarPostCode = row.formal_PostCode;
                ttms.KharidarPerCityCode = row.formal_PhoneCode;
                ttms.KharidarTell = row.formal_Phone;
                ttms.KharidarAddress = row.formal_Address;
                ttms.KharidarEconomicNO = row.formal_EconomicalCode;
                ttms.KharidarNationalCode = row.formal_NationalCode;
                ttms.StateCode = row.formal_state_TTMS_code;
                ttms.CityCode = row.formal_city_TTMS_code;
           
            }
            // Validate fills results with the messages for every failed rule and returns whether
            // all rules passed.
            bool result = DataValidator.Validate(ttms, out ICollection<ValidationResult> results);
            return (result, results);
        }

        #endregion

        #endregion

        private void BtnSelecteDate_Click(object sender, RoutedEventArgs e)
        {

            // The clicked button's CommandParameter must hold a SelectDates value;
            // DateOperator.GetDate turns it into the from/to pair assigned to the view model.
            SelectDates dt = (SelectDates)(sender as System.Windows.Controls.Button).CommandParameter;
            (ViewModel.FromDate, ViewModel.ToDate) = DateOperator.GetDate(dt);

        }

    }
}
