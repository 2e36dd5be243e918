/*
 * Drives the salary list page. It checks permissions on navigation, loads rows through
 * ViewModel.FillAsync, and handles grid buttons that add, edit, delete and approve salary records,
 * creating a new WorkTimeDatabaseEntities context for each action. Row buttons pass their
 * vSalaryList through CommandParameter, while multi-row actions read radGridView.SelectedItems.
 * Pay slips are picked by Persian year and month in GetSalaryFishReport, rendered to temp files by
 * makeSalaryFish and uploaded by UploadSalary before any slip SMS is sent. ViewModel.IsBusy is the
 * shared flag that each long action sets and clears.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.ViewModels;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes.Salaries;

namespace Salary.Pages
{
    /// <summary>
    /// Interaction logic for Salaries.xaml
    /// </summary>
    public partial class Salaries : UserControl, IPageContent
    {

        /// <summary>
        /// Holds the groups the user has expanded in the grid so they survive reloads;
        /// RadGridView_GroupRowIsExpandedChanged adds and removes entries, and
        /// RadGridView_DataLoaded expands them again.
        /// </summary>
        System.Collections.Generic.List<Telerik.Windows.Data.IGroup> gridViewGroupRowList = new System.Collections.Generic.List<Telerik.Windows.Data.IGroup>();
        public Salaries()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region IPageContent
        /// <summary>
        /// Cancels navigation to this page when the current user lacks the ShowSalary permission.
        /// </summary>
        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {
            if (!Classes.User.GetPermission(Classes.Actions.ShowSalary))
                e.Cancel = true;
        }
        /// <summary>
        /// Reloads the salary rows from the database every time the page is entered.
        /// </summary>
        public async System.Threading.Tasks.Task OnNavigatedTo()
        {
            await ViewModel.FillAsync();
        }
        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
        }
        public void OnNavigatedFrom()
        {
        }
        #endregion


        private async void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Classes.Actions.AddSalary))
            {
                try
                {
                    // The dialog receives this context, and after it closes the new record is
                    // added and saved through the same context.
                    WorkTimeDatabaseEntities dataBase = new WorkTimeDatabaseEntities();
                    var salary = new tbl_Salaries();
                    System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
                    var now = System.DateTime.Now;
                    // Defaults the new slip to the previous Persian month. For month 1 of 1403 the
                    // month becomes 0, and the check below turns that into month 12 of 1402.
                    salary.Year = pc.GetYear(now);
                    salary.Month = pc.GetMonth(now) - 1;
                    if (salary.Month < 1)
                    {
                        salary.Month = 12;
                        salary.Year--;
                    }
                    AddEditSalary addSalary = new AddEditSalary(dataBase, salary, true);

                    // Only a confirmed dialog leads to the insert; cancelling discards the unsaved
                    // salary object.
                    if (addSalary.ShowDialog() == true)
                    {
                        ViewModel.IsBusy = true;
                        // The duplicate check runs after the dialog, on the person, month and year
                        // the user picked. If a record for that combination exists, nothing is
                        // saved and an alert is shown instead.
                        if (await dataBase.tbl_Salaries.Where(s => s.fkPerson == salary.fkPerson && s.Month == salary.Month && s.Year == salary.Year).CountAsync() == 0)
                        {
                            // FileName gets a new Guid, which makeSalaryFish and UploadSalary
                            // later use as the temp file name for this slip's PDF and JPG.
                            salary.FileName = System.Guid.NewGuid();
                            dataBase.tbl_Salaries.Add(salary);
                            await dataBase.SaveChangesAsync();
                            await ViewModel.FillAsync();
                        }
                        else
                        {
                            Classes.Alert.Show("این حقوق قبلا وارد شده است", "حقوق", Parent: this);
                        }
                    }
                }
                catch
                {
                    // Any failure in the block, whether from the dialog, the query or the save, is
                    // reported through the generic connection error.
                    Classes.DatabaseOperator.ConnectError();
                }
                finally
                {
                    // Runs on every path, including a cancelled dialog, so the busy flag set
                    // before the insert is cleared.
                    ViewModel.IsBusy = false;
                }
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            vSalaryList row = btn.CommandParameter as vSalaryList;
            // Opens the clicked row's slip report in a modal viewer without writing any file.
            new SalaryPages.SalaryReportView(GetSalaryFishReport(row)).ShowDialog();
        }

        private string Encrypt(int number, int year, int month)
        {
            return ((int)(System.Math.Abs(number * System.Math.Sin(month) * System.Math.Cos(year) * year) % 1000)).ToString();
        }

        Telerik.Reporting.Report GetSalaryFishReport(vSalaryList row)
        {
            // Rows before 1402 get SalaryFish with none of the parameters below set. The other two
            // layouts receive company name, person, year and month. For example, 1404 month 8 gets
            // SalaryFishNew with ShortName, and 1404 month 9 gets SalaryFish1405 with FormalName.
            if (row.Year < 1402)
            {
                return new Reports.SalaryFish();
            }

            Telerik.Reporting.Report report;
            // Years before 1402 never reach this point. SalaryFishNew covers 1402 until month 8 of
            // 1404; later months get SalaryFish1405 and FormalName.
            if (row.Year < 1404 || (row.Year == 1404 && row.MonthNo <= 8))
            {
                report = new Reports.SalaryFishNew();
                report.ReportParameters["CompanyName"].Value = Classes.User.CurrentCompany.ShortName;
            }
            else
            {
                report = new Reports.SalaryFish1405();
                report.ReportParameters["CompanyName"].Value = Classes.User.CurrentCompany.FormalName;
            }
            
            // PersonId, Year and MonthNo are the same keys the handlers below use to find the
            // matching tbl_Salaries record.
            report.ReportParameters["PersonId"].Value = row.PersonId; 
            report.ReportParameters["Year"].Value = row.Year; 
            report.ReportParameters["Month"].Value = row.MonthNo;
            return report;
        }

        /// <summary>
        /// Renders one row's slip into the temp folder under the row's FileName Guid and returns
        /// the path. FileMode.Create overwrites any earlier file with the same name.
        /// </summary>
        string makeSalaryFish(vSalaryList row, FileTypes fileTypes = FileTypes.PDF)
        {
            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            // deviceInfo stays empty for PDF rendering; the image branch fills it to request JPEG
            // output at 300 dpi.
            System.Collections.Hashtable deviceInfo = new System.Collections.Hashtable();

            Telerik.Reporting.InstanceReportSource instanceReportSource = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.Report report = GetSalaryFishReport(row);
            instanceReportSource.ReportDocument = report;
            
            Telerik.Reporting.Processing.RenderingResult result;
            if (fileTypes == FileTypes.PDF)
                result = reportProcessor.RenderReport("PDF", instanceReportSource, deviceInfo);
            else
            {
                deviceInfo.Add("OutputFormat", "JPEG");
                deviceInfo.Add("DpiX", 300);
                deviceInfo.Add("DpiY", 300);
                result = reportProcessor.RenderReport("IMAGE", instanceReportSource, deviceInfo);
            }

            string ext = fileTypes == FileTypes.PDF ? "pdf" : "jpg";

            // The name depends only on FileName and the extension, so UploadSalary can rebuild the
            // same paths without receiving them from here.
            string fileName = row.FileName.ToString() + "." + ext;
            string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);

            // Only PDFs whose paper width is above 180 in the report's unit are merged with the
            // SalarySign resource through PdfOperator.AppendBackground and then passed to
            // PdfOperator.Encrypt. JPGs and narrower PDFs are written exactly as rendered.
            if (fileTypes == FileTypes.PDF && report.PageSettings.PaperSize.Width.Value > 180f)
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(result.DocumentBytes))
                using (System.IO.MemoryStream res = new System.IO.MemoryStream(Properties.Resources.SalarySign))
                using (System.IO.Stream newStream = Classes.Letters.PdfOperator.AppendBackground(res, stream))
                {
                    // Each rewind makes the next step, Encrypt and then the copy to disk, read the
                    // combined stream from its start.
                    newStream.Seek(0, System.IO.SeekOrigin.Begin);
                    Classes.Letters.PdfOperator.Encrypt(newStream);
                    newStream.Seek(0, System.IO.SeekOrigin.Begin);
                    using (System.IO.Stream file = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
                        newStream.CopyTo(file);
                }
            }
            else
            {
                // Writes the rendered bytes to disk unchanged.
                using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
                {
                    stream.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                }
            }
            return filePath;
        }
        /// <summary>
        /// Renders and uploads a PDF and a JPG for each given row and returns the uploader's
        /// success flag and message. Any exception while rendering, opening files or uploading is
        /// returned as (false, message) rather than thrown.
        /// </summary>
        async System.Threading.Tasks.Task<(bool success, string message)> UploadSalary(System.Collections.Generic.IEnumerable<vSalaryList> salaries)
        {
            ViewModel.IsBusy = true;
            try
            {
                var files = new System.Collections.Generic.List<UploadDownloadArg>();
                foreach (vSalaryList salary in salaries)
                {
                    // Each render runs on the thread pool but is awaited before the next starts,
                    // so rows are processed one after another. An exception stops the batch before
                    // anything is uploaded.
                    await System.Threading.Tasks.Task.Run(() => { makeSalaryFish(salary, FileTypes.PDF); });
                    await System.Threading.Tasks.Task.Run(() => { makeSalaryFish(salary, FileTypes.JPG); });
                }
                
                // The second pass opens the files the first pass wrote, relying on
                // makeSalaryFish's temp-folder and FileName naming. Each row adds two streams to
                // the list, PDF first and then JPG.
                foreach (vSalaryList salary in salaries)
                {
                    var tempFolder = System.IO.Path.GetTempPath();
                    var fileName = $"{salary.FileName}.pdf";
                    var fileName1 = $"{salary.FileName}.jpg";
                    files.Add(new UploadDownloadArg(System.IO.File.OpenRead(System.IO.Path.Combine(tempFolder, fileName)), fileName));
                    files.Add(new UploadDownloadArg(System.IO.File.OpenRead(System.IO.Path.Combine(tempFolder, fileName1)), fileName1));
                }
                // The busy flag is cleared before the upload starts and is not set again
                // afterwards.
                ViewModel.IsBusy = false;
                var ret = await fileUploader.StartUpload(files);
                // The file streams are released only after StartUpload has returned.
                files.ForEach(x =>
                {
                    x.Stream.Close();
                    x.Stream.Dispose();
                });
                return ret;
            }
            catch (System.Exception ex)
            {
                ViewModel.IsBusy = false;
                return (false, ex.Message);
            }
        }
        /// <summary>
        /// Single-row path: uploads the row's files and sends its SMS only if the upload succeeded.
        /// Every outcome, including an exception, ends in exactly one alert.
        /// </summary>
        async System.Threading.Tasks.Task UploadAndSendSMS(vSalaryList smsRow)
        {
            try
            {
                var uploadRes = await UploadSalary(new[] { smsRow });
                if (uploadRes.success)
                {
                    var smsRes = await SendSMS(smsRow);
                    if (!smsRes.success)
                        Classes.Alert.Show(smsRes.message, "ارسال پیام", Parent: this);
                    else
                        Classes.Alert.Show("با موفقیت ارسال شد", "ارسال پیام", Parent: this);
                }
                else
                    Classes.Alert.Show(uploadRes.message, "ارسال پیام", Parent: this);

            }
            catch (System.Exception ex)
            {
                Classes.Alert.Show(ex.Message, "ارسال پیام", Parent: this);
            }
        }
        /// <summary>
        /// Builds the slip SMS for one row and returns Classes.SendMessage.Send's result as a
        /// tuple. Exceptions, such as a Mobile value that long.Parse rejects, come back as (false,
        /// message) with the busy flag cleared.
        /// </summary>
        async System.Threading.Tasks.Task< (bool success, string message) > SendSMS(vSalaryList smsRow)
        {
            try
            {
                // The two arguments are the full name and a text made from Month without its first
                // five characters, followed by the year, with digits converted by
                // ConvertNumbersToPersian.
                System.Collections.Generic.List<string> smsArgs = new System.Collections.Generic.List<string>
                {
                    smsRow.FullName,
                    Classes.DatabaseOperator.ConvertNumbersToPersian($"{smsRow.Month.Substring(5)} ماه {smsRow.Year}")
                };
                ViewModel.IsBusy = true;
                var ret = await Classes.SendMessage.Send(smsRow.PersonalNumber, Classes.MessageTypes.SMS, long.Parse(smsRow.Mobile), new Classes.SMSArgs(Classes.MessageBodyIds.SalaryFish, smsArgs), null);
                ViewModel.IsBusy = false;
                return (ret.Item1.Success, ret.Item1.Message);
            }
            catch (System.Exception ex)
            {
                ViewModel.IsBusy = false;
                return (false, ex.Message);
            }
        }
        /// <summary>
        /// Without the AddSalary permission the click does nothing.
        /// </summary>
        private async void btnSendSMS_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            vSalaryList smsRow = btn.CommandParameter as vSalaryList;
            if (Classes.User.GetPermission(Classes.Actions.AddSalary))
            {
                await UploadAndSendSMS(smsRow);
            }
        }

        /// <summary>
        /// Writes a fixed-width transfer file for the selected rows, with one header line followed
        /// by one line per row, into a folder the user picks.
        /// </summary>
        private void btnMakeFile_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Classes.Actions.AddSalary))
            {
                if (radGridView.SelectedItems.Count > 0)
                {
                    long totalSalaries = 0;
                    System.Collections.Generic.List<string> txt = new System.Collections.Generic.List<string>();
                    // Every selected item is a grid row, a vSalaryList.
                    foreach (vSalaryList row in radGridView.SelectedItems)
                    {
                        // Total is read through .Value, so every selected row must have a Total.
                        // The running sum feeds both the header and the final alert.
                        totalSalaries += row.Total.Value;
                        string temp = row.BankAccount;
                        
                        // Each line holds the bank account as stored, the amount padded to 15
                        // digits, 17 zeros and a 30-character right-aligned description. For
                        // example, a Total of 1500000 adds 000000001500000.
                        temp += row.Total.Value.ToString("D15");
                        temp += 0.ToString("D17");
                        string persianFullDate = $"حقوق {row.Month} ماه {row.Year}";
                        temp += persianFullDate.PadLeft(30);
                        txt.Add(temp);
                    }

                    // The header goes on top and holds the row count in 10 digits followed by the
                    // sum in 15. For example, 3 rows totalling 4500000 give
                    // 0000000003000000004500000.
                    string tempHeader = radGridView.SelectedItems.Count.ToString("D10");
                    tempHeader += totalSalaries.ToString("D15");
                    txt.Insert(0, tempHeader);
                    using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
                    {
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string fullPath = dlg.SelectedPath;
                            System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
                            // The name is ELFL plus today's Persian date as yyyyMMdd, for example
                            // ELFL14030705.pay, so a second export on the same day overwrites the
                            // first.
                            fullPath += "\\ELFL" + pc.GetYear(System.DateTime.Now).ToString("D4") + pc.GetMonth(System.DateTime.Now).ToString("D2") + pc.GetDayOfMonth(System.DateTime.Now).ToString("D2") + ".pay";
                            // A StreamWriter given Encoding.UTF8 writes a byte order mark at the
                            // start of the file.
                            System.IO.StreamWriter sw = new System.IO.StreamWriter(fullPath, false, System.Text.Encoding.UTF8);
                            foreach (string item in txt)
                            {
                                sw.WriteLine(item);
                            }
                            sw.Close();
                            sw.Dispose();
                            // The alert shows the summed total with thousands separators and the
                            // number of rows written.
                            Classes.Alert.Show($"جمع کل واریز:{totalSalaries:N0}" + System.Environment.NewLine + "تعداد ردیف ها:" + radGridView.SelectedItems.Count, Parent: this);
                        }
                    }

                }
                else
                    Classes.Alert.Show("ردیفی انتخاب نشده است", Parent: this);
            }
        }
        /// <summary>
        /// Edits the record matching the row's person, year and month. FirstAsync throws when no
        /// such record exists, and the catch turns that into the connection error.
        /// </summary>
        private async void btnChangeSalary_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            vSalaryList row = btn.CommandParameter as vSalaryList;
            if (Classes.User.GetPermission(Classes.Actions.AddSalary))
            {
                try
                {
                    ViewModel.IsBusy = true;
                    WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();

                    var salary = await db.tbl_Salaries.Where(s => s.fkPerson == row.PersonId && s.Year == row.Year && s.Month == row.MonthNo).FirstAsync();
                    // db tracks the loaded record, so changes the dialog makes to it are persisted
                    // by SaveChangesAsync once the dialog returns true. Cancelling leaves the
                    // database untouched.
                    AddEditSalary addSalary = new AddEditSalary(db, salary, false);

                    if (addSalary.ShowDialog() == true)
                    {
                        if (salary.FileName.ToString() == "00000000-0000-0000-0000-000000000000")
                            salary.FileName = System.Guid.NewGuid();
                        await db.SaveChangesAsync();
                        await ViewModel.FillAsync();
                        ViewModel.IsBusy = false;
                    }
                }
                catch
                {
                    Classes.DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Writes a comma-separated transfer file with no header and one line per selected row:
        /// account, plain amount, and a description that includes the person's name.
        /// </summary>
        private void btnMakeFileResalat_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Classes.Actions.AddSalary))
            {
                if (radGridView.SelectedItems.Count > 0)
                {
                    long totalSalaries = 0;
                    // Loads every person once and matches rows in memory. First throws if a row's
                    // PersonId has no matching person.
                    var persons = new WorkTimeDatabaseEntities().tbl_Persons.ToList();
                    System.Collections.Generic.List<string> txt = new System.Collections.Generic.List<string>();
                    foreach (object item in radGridView.SelectedItems)
                    {
                        vSalaryList row = (vSalaryList)item;
                        totalSalaries += row.Total.Value;
                        string temp = $"{row.BankAccount},";
                        temp += $"{row.Total.Value},";
                        var p = persons.Where(x => x.pkID == row.PersonId).First();
                        // Month is cut at index 5, as in SendSMS, and is followed by the year,
                        // Name and Family.
                        temp += $"حقوق {row.Month.Substring(5)} ماه {row.Year} {p.Name} {p.Family}";
                        txt.Add(temp);
                    }
                    using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
                    {
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string fullPath = dlg.SelectedPath;
                            System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
                            // The name is Salary plus today's Persian yyyyMMdd and .txt, so a
                            // same-day export overwrites the earlier file.
                            fullPath += "\\Salary" + pc.GetYear(System.DateTime.Now).ToString("D4") + pc.GetMonth(System.DateTime.Now).ToString("D2") + pc.GetDayOfMonth(System.DateTime.Now).ToString("D2") + ".txt";
                            System.IO.StreamWriter sw = new System.IO.StreamWriter(fullPath, false, System.Text.Encoding.UTF8);
                            foreach (string item in txt)
                            {
                                sw.WriteLine(item);
                            }
                            sw.Close();
                            sw.Dispose();
                            Classes.Alert.Show($"جمع کل واریز:{totalSalaries:N0}" + System.Environment.NewLine + "تعداد ردیف ها:" + radGridView.SelectedItems.Count, Parent: this);
                        }
                    }

                }
                else
                    Classes.Alert.Show("ردیفی انتخاب نشده است", Parent: this);
            }
        }

        /// <summary>
        /// Sends the payment SMS for one debt entry on the thread pool and returns an SMSResult. A
        /// null or non-positive TotalPayments is rejected before any work starts.
        /// </summary>
        async System.Threading.Tasks.Task<Classes.SMSResult> SendPaySMS(View_Dept dept)
        {
            if (!dept.TotalPayments.HasValue || dept.TotalPayments.Value <= 0)
                return new Classes.SMSResult { Message = "مبلغ نامعتبر است", Success = false };

            var ret = new Classes.SMSResult();

            await System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();
                    var person = db.tbl_Persons.Where(x => x.pkID == dept.fkPerson).FirstOrDefault();

                    // The arguments are the name, the amount paid and the remaining Dept minus
                    // TotalPayments, both with separators. For example, Dept 5000000 and a payment
                    // of 2000000 give 2,000,000 and 3,000,000 before the digits are converted.
                    System.Collections.Generic.List<string> smsArgs = new System.Collections.Generic.List<string>
                {
                    dept.FullName,
                    Classes.DatabaseOperator.ConvertNumbersToPersian(dept.TotalPayments.Value.ToString("N0")),
                    Classes.DatabaseOperator.ConvertNumbersToPersian((dept.Dept - dept.TotalPayments).Value.ToString("N0"))
                };
                    // person comes from FirstOrDefault, so a missing person makes reading
                    // PersonalNumber throw, and the catch below turns that into a failed result.
                    var results = await Classes.SendMessage.Send(person.PersonalNumber, Classes.MessageTypes.SMS, long.Parse(dept.Mobile), new Classes.SMSArgs(Classes.MessageBodyIds.PaySalary, smsArgs), null);
                    ret = results.Item1;
                }
                catch (System.Exception ex)
                {
                    ret = new Classes.SMSResult { Message = ex.Message, Success = false };
                }
            });
            return ret;
        }
        /// <summary>
        /// Shows the payment dialog. With the PaySalary permission it then records one tbl_Payments
        /// row per entry, sends each payment SMS and, after a successful save, writes the chosen
        /// bank's file into a chosen folder. Returns false when the dialog is cancelled or a bank
        /// check fails; nothing is written in those cases.
        /// </summary>
        async System.Threading.Tasks.Task<bool> PaySalary(Pages.SalaryPages.PaySalary dlg)
        {
            WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();
            bool? dlgRet = dlg.ShowDialog();
            string bankAccountNo = string.Empty;
            if (dlgRet == true && Classes.User.GetPermission(Classes.Actions.PaySalary))
            {
                if (dlg.PaymentBank == PaymentBanks.Tejarat)
                {
                    // For this bank the source account number is looked up first, and a failed
                    // lookup returns before anything is recorded.
                    var ttt = await Classes.Salaries.MakePaymentFile.GetTejarkBankAccount(db);
                    if (!ttt.isOk)
                        return false;
                    bankAccountNo = ttt.bankAccountNo;
                }

                // All accounts are checked before any record is added, and the message from
                // CheckBankAccounts is shown on failure.
                if (!Classes.Salaries.MakePaymentFile.CheckBankAccounts(dlg.Depts, dlg.PaymentBank, out string msg))
                {
                    Classes.Alert.Show(msg, Parent: this);
                    return false;
                }
                using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        foreach (Models.WorkTime.PersonDept item in dlg.Depts)
                        {
                            tbl_Payments data = new tbl_Payments
                            {
                                fkPersionId = item.fkPerson,
                                date = System.DateTime.Now,
                                amount = item.TotalPayments.Value,
                                Explain = item.Explain
                            };
                            db.tbl_Payments.Add(data);
                            // The SMS is sent as each entry is added, before saving. A failed SMS
                            // throws, so SaveDatabase is not reached and this call's unsaved
                            // records are dropped with its context, while messages already sent
                            // for earlier entries stay sent.
                            var ret = await SendPaySMS(item);
                            if (!ret.Success)
                                throw new System.Exception(ret.Message);
                        }
                        // The bank file is written only when the save succeeded, using the same
                        // Depts the records came from.
                        if (await Classes.DatabaseOperator.SaveDatabase(db))
                        {
                            if (dlg.PaymentBank == PaymentBanks.Tejarat)
                                Classes.Salaries.MakePaymentFile.MakeTejarat(dlg.Depts, dialog.SelectedPath, bankAccountNo);
                            else if (dlg.PaymentBank == PaymentBanks.TejaratCD)
                                Classes.Salaries.MakePaymentFile.MakeTejaratCD(dlg.Depts, dialog.SelectedPath);
                            else
                                Classes.Salaries.MakePaymentFile.MakeDatin(dlg.Depts, dialog.SelectedPath);
                        }
                    }
                }
            }
            return dlgRet.Value;
        }
        /// <summary>
        /// Repeats PaySalary until a pass ends without an exception. Each exception is shown, and a
        /// new dialog is built from the previous one's Depts so the entries carry into the retry. A
        /// cancelled dialog makes PaySalary return normally, which ends the loop.
        /// </summary>
        private async void BtnPaySalary_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Classes.Actions.ShowSalary))
            {
                ViewModel.IsBusy = true;
                Pages.SalaryPages.PaySalary dlg = null;
                bool repeat = true;
                do
                {
                    try
                    {
                        if (dlg == null)
                            dlg = new Pages.SalaryPages.PaySalary();
                        else
                            dlg = new SalaryPages.PaySalary(dlg.Depts);
                        await PaySalary(dlg);
                        repeat = false;
                    }
                    catch (System.Exception ex)
                    {
                        Classes.Alert.Show(ex.Message, Parent: this);
                        repeat = true;
                    }
                } while (repeat);
                // Closes the last dialog once the loop has ended.
                dlg?.Close();
                ViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Only sets IsApproved to true through ChangeFishApprove; no message is sent from this
        /// handler.
        /// </summary>
        private async void btnApprovedAndSendSMS_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            vSalaryList row = btn.CommandParameter as vSalaryList;
            await ChangeFishApprove(row, true);
        }

        private async void btnExitFromApproved_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            vSalaryList row = btn.CommandParameter as vSalaryList;
            await ChangeFishApprove(row, false);
        }
        /// <summary>
        /// Needs the ApproveSalaryFish permission. It writes IsApproved to the matching record
        /// first and updates the grid row only after SaveDatabase reports success, so the row
        /// changes only when the database did. The early return on a failed save still clears the
        /// busy flag through finally.
        /// </summary>
        async System.Threading.Tasks.Task ChangeFishApprove(vSalaryList row, bool isApproved)
        {
            if (Classes.User.GetPermission(Classes.Actions.ApproveSalaryFish))
            {
                ViewModel.IsBusy = true;
                try
                {
                    using (WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities())
                    {
                        var salary = await db.tbl_Salaries.Where(s => s.fkPerson == row.PersonId && s.Year == row.Year && s.Month == row.MonthNo).FirstAsync();
                        salary.IsApproved = isApproved;
                        if (!await Classes.DatabaseOperator.SaveDatabase(db))
                            return;
                    }
                    row.IsApproved = isApproved;
                    Classes.Alert.Show("با موفقیت انجام شد", "تایید فیش", Parent: this);
                }
                catch
                {
                    Classes.DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Keeps gridViewGroupRowList in step with the expanded group headers. Contains stops the
        /// same group from being stored twice, and collapsing a group removes it.
        /// </summary>
        private void RadGridView_GroupRowIsExpandedChanged(object sender, Telerik.Windows.Controls.GridView.GroupRowEventArgs e)
        {
            var view = e.Row as Telerik.Windows.Controls.GridView.GroupHeaderRow;
            if (view != null)
            {
                if (view.IsExpanded)
                {
                    if (!gridViewGroupRowList.Contains(view.Group))
                        gridViewGroupRowList.Add(view.Group);
                }
                else gridViewGroupRowList.Remove(view.Group);
            }
        }

        /// <summary>
        /// After each data load, re-expands every remembered group on the grid that raised the
        /// event; any exception is caught and ignored.
        /// </summary>
        private void RadGridView_DataLoaded(object sender, System.EventArgs e)
        {
            try
            {
                Telerik.Windows.Controls.GridView.GridViewDataControl grid = (Telerik.Windows.Controls.GridView.GridViewDataControl)sender;
                foreach (Telerik.Windows.Data.IGroup g in gridViewGroupRowList)
                {
                    grid.ExpandGroup(g);
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Asks for confirmation before checking the permission, then removes the record matching
        /// the row's person, year and month and reloads the list.
        /// </summary>
        private async void BtnDeleteSalary_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف فیش حقوقی مطمئن هستید؟", "فیش حقوق", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                Button btn = (Button)sender;
                vSalaryList row = btn.CommandParameter as vSalaryList;
                if (Classes.User.GetPermission(Classes.Actions.AddSalary))
                {
                    try
                    {
                        ViewModel.IsBusy = true;
                        WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();
                        var salary = await db.tbl_Salaries.Where(s => s.fkPerson == row.PersonId && s.Year == row.Year && s.Month == row.MonthNo).FirstAsync();
                        db.tbl_Salaries.Remove(salary);
                        await db.SaveChangesAsync();
                        await ViewModel.FillAsync();
                        ViewModel.IsBusy = false;
                    }
                    catch
                    {
                        Classes.DatabaseOperator.ConnectError();
                    }
                    finally
                    {
                        ViewModel.IsBusy = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends slip SMS for every selected row. It refuses the whole batch if any row is
        /// unapproved, uploads all rows' files in one UploadSalary call, then sends the messages
        /// one at a time.
        /// </summary>
        private async void BtnSendSMSMulty_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Classes.Actions.AddSalary))
            {
                if (radGridView.SelectedItems != null && radGridView.SelectedItems.Count > 0)
                {
                    System.Collections.Generic.List<vSalaryList> sentList = new System.Collections.Generic.List<vSalaryList>();
                    // salaries is a deferred query over SelectedItems, so each later enumeration
                    // reads the selection again.
                    var salaries = from object s in radGridView.SelectedItems
                               select (vSalaryList)s;
                    if (salaries.Any(x => !x.IsApproved))
                    {
                        Classes.Alert.Show("یکی از ردیف\u200cهای انتخابی تایید نشده است", Parent: this);
                        return;
                    }
                    var uploadRes = await UploadSalary(salaries);
                    if (uploadRes.success)
                    {
                        foreach (vSalaryList smsRow in salaries)
                        {
                            // Stops at the first failed SMS, and the alert lists every row not in
                            // sentList, which is the failed row and all rows after it. For
                            // example, with five rows and the third failing, rows three to five
                            // are listed.
                            var smsRes = await SendSMS(smsRow);
                            if (!smsRes.success)
                            {
                                var failedSalaries = "خطا در ارسال پیامک برای افراد زیر";
                                var failedList = salaries.ToList();
                                foreach (var item in sentList)
                                    failedList.Remove(item);
                                foreach (var item in failedList)
                                {
                                    failedSalaries += $"{System.Environment.NewLine}  {item.Year} {item.Month} {item.FullName}";
                                }
                                Classes.Alert.Show(failedSalaries, Parent: this);
                                return;
                            }
                            else
                                sentList.Add(smsRow);
                        }
                        Classes.Alert.Show("با موفقیت ارسال شد", Parent: this);
                    }
                    else
                        Classes.Alert.Show(uploadRes.message, Parent: this);
                }
                else
                    Classes.Alert.Show("هیچ دریفی انتخاب نشده است", Parent: this);
            }
        }
    }
}
