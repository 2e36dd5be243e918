/*
 * Dialog for emailing a letter. The constructor shows an address button for each non-empty group
 * or person email, fills the subject and text, and keeps the letter's attachments. On load, every
 * attachment not marked internal is downloaded into memory in one batch and added to
 * `ViewModel.Attachments` only if the whole batch succeeds. The user can add local files or remove
 * attachments, and OK closes with `DialogResult` true only when the view model passes validation.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using MimeKit;
using Salary.Classes;
using Salary.Classes.Letters.Mail;
using Salary.Classes.Validators;
using Salary.Models;
using Salary.ViewModels.Letters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for SendEmail.xaml
    /// </summary>
    public partial class SendEmail : ModernWindow
    {
        /// <summary>
        /// Attachments handed over by the caller, read once when the window loads.
        /// </summary>
        ICollection<tAttachment> LetterAtteches;

        public SendEmail(string groupEmail, string personEmail, string mailText, string subject, ICollection<tAttachment> attachments)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(groupEmail))
            {
                BtnGroupEmail.Content = groupEmail;
                BtnGroupEmail.Visibility = Visibility.Visible;
            }

            if (!string.IsNullOrEmpty(personEmail))
            {
                BtnPersonEmail.Content = personEmail;
                BtnPersonEmail.Visibility = Visibility.Visible;
            }
            ViewModel.MailText = mailText;
            ViewModel.Subject = subject;
            LetterAtteches = attachments;

            Loaded += SendEmail_Loaded;
        }

        private async void SendEmail_Loaded(object sender, RoutedEventArgs e)
        {
            // `files` and `attaches` share one `MemoryStream` per item, so the download fills the
            // very streams the attachments point to.
            List<UploadDownloadArg> files = new List<UploadDownloadArg>();
            List<Attachmets> attaches = new List<Attachmets>();

            foreach (var item in LetterAtteches.Where(x => x.IsInternal == false))
            {
                MemoryStream file = new MemoryStream();
                files.Add(new UploadDownloadArg() { Stream = file, FileName = item.FileName });
                // `Name` joins the description with the source extension, e.g. "Contract" and
                // "a.pdf" give "Contract.pdf". `FileName` is a fresh GUID with the same extension.
                attaches.Add(new Attachmets()
                {
                    File = file,
                    Name = item.Description + Path.GetExtension(item.FileName),
                    Description = item.Description,
                    FileName = $"{Guid.NewGuid()}{Path.GetExtension(item.FileName)}"
                });
            }
            // With no external attachments no download is started.
            if (files.Count > 0)
            {
                var (Success, Message) = await fileUploader.StartDownload(files);

                // All-or-nothing: on failure every stream is disposed and no attachment is shown.
                if (!Success)
                {
                    Alert.Show(Message, "", this);
                    foreach (var item in files)
                    {
                        item.Stream.Close();
                        item.Stream.Dispose();
                    }
                }
                else
                {
                    foreach (var item in attaches)
                    {
                        ViewModel.Attachments.Add(item);
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // Validation collects data-annotation errors, which are shown one per line.
            if (DataValidator.Validate(ViewModel, out ICollection<System.ComponentModel.DataAnnotations.ValidationResult> errors))
            {
                DialogResult = true;
                Close();
            }
            else
            {
                Alert.Show(string.Join(Environment.NewLine, errors), "ارسال ایمیل", this);
            }
        }

        private void BtnSelectImage_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog()
            {
                Filter = "All Files (*.*)|*.*",
                Title = "انتخاب پیوست"
            };
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    ViewModel.Waiting = true;
                    // A local file gets the same GUID-based `FileName` as downloaded ones; both
                    // `Name` and `Description` are the file name.
                    ViewModel.Attachments.Add(new Attachmets() { Name = dlg.SafeFileName, File = dlg.OpenFile(), Description = Path.GetFileName(dlg.FileName), FileName = $"{Guid.NewGuid()}{Path.GetExtension(dlg.FileName)}" });
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "", this);
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The row's button carries its attachment as `CommandParameter`; it is removed from
            // the list before its stream is disposed.
            var file = (sender as Button).CommandParameter as Attachmets;
            ViewModel.Attachments.Remove(file);
            file.File.Close();
            file.File.Dispose();
        }

        private void BtnChangeEmail_Click(object sender, RoutedEventArgs e)
        {
            // Copies the clicked address button's text into the recipient field.
            ViewModel.Email = (sender as Button).Content.ToString();
        }
    }
}
