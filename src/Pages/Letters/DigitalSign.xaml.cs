/*
 * Holds one PDF as a stream in `ViewModel.File`, and lets the user replace it by picking or
 * dropping a file, stamp it with the current company's certificate, sign it with a personal
 * certificate, and save it. Stamping and signing run the signer on a background task that writes
 * into a new `MemoryStream`. On `Success` that stream replaces the old one, rewound to position 0,
 * so a stamp and a signature can be applied one after the other. Each replacement closes and
 * disposes the previous stream, and `ViewModel.Waiting` is raised around the long operations.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using OMEGA.PdfSigner;
using Salary.Classes;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for DigitalSign.xaml
    /// </summary>
    public partial class DigitalSign : ModernWindow
    {
        /// <summary>
        /// One signer instance is shared by the stamp and sign handlers.
        /// </summary>
        Signer PdfSigner = new Signer();

        public DigitalSign()
        {
            InitializeComponent();
            Closing += DigitalSign_Closing;
        }

        /// <summary>
        /// Releases the stream still held when the window closes, including the handle on a picked
        /// or dropped file.
        /// </summary>
        private void DigitalSign_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ViewModel.File != null)
            {
                ViewModel.File.Close();
                ViewModel.File.Dispose();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnLoadFile_Click(object sender, RoutedEventArgs e)
        {
            // The old stream is dropped before the dialog opens, so cancelling the dialog leaves
            // no file loaded.
            if (ViewModel.File != null)
            {
                ViewModel.File.Close();
                ViewModel.File.Dispose();
                ViewModel.File = null;
            }
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Portable Document Format Files (*.pdf)|*.pdf",
                Title = "انتخاب فایل"
            };

            if (openFileDialog.ShowDialog() == true)
            {
                // `OpenFileDialog.OpenFile` opens the chosen file read-only, which is enough
                // because signing writes to a separate output stream.
                ViewModel.File = openFileDialog.OpenFile();
            }
        }

        private async void BtnSaveFile_Click(object sender, RoutedEventArgs e)
        {
            // Copies the current stream from its current position into the chosen file, then
            // disposes and clears it, so the window is left with no file after a successful save.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "Portable Document Format Files (*.pdf)|*.pdf",
                Title = "ذخیره فایل"
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ViewModel.Waiting = true;
                    // The destination is disposed by the using block before the source is released
                    // below.
                    using (var stream = saveFileDialog.OpenFile())
                    {
                        await ViewModel.File.CopyToAsync(stream);
                    }

                    ViewModel.File.Close();
                    ViewModel.File.Dispose();
                    ViewModel.File = null;
                    Alert.Show("با موفقیت ذخیره شد", "", this);
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "ذخیره فایل", this);
                }
                finally
                {
                    ViewModel.Waiting = false;
                }
            }
        }

        private async void BtnStampFile_Click(object sender, RoutedEventArgs e)
        {
            SignResult ret;
            MemoryStream outStream;

            // The company certificate bytes are wrapped as an in-memory PFX; `ret` starts as
            // `Success` and is overwritten by the background call.
            using (var pfxStream = new MemoryStream(User.CurrentCompany.Certificate))
            {
                outStream = new MemoryStream();
                ret = SignResult.Success;
                ViewModel.Waiting = true;
                try
                {
                    // The signer runs off the UI thread and writes its result into the captured
                    // `ret` and `outStream`.
                    await Task.Run(() =>
                    {
                        ret = PdfSigner.WithPfx(ViewModel.File, outStream, pfxStream, User.CurrentCompany.CertificatePassword, true);
                    });
                }
                catch (Exception ex)
                {
                    // On an exception the output is discarded and the loaded file is left
                    // unchanged.
                    ViewModel.Waiting = false;
                    outStream.Dispose();
                    Alert.Show(ex.Message, "مهر فایل", this);
                    return;
                }
                ViewModel.Waiting = false;
            }
            // `Success` swaps the signed output in for the input, while `NotFound` and `Expired`
            // discard the output and keep the original.
            switch (ret)
            {
                case SignResult.Success:
                    Alert.Show("با موفقیت مهر شد", "مهر فایل", this);
                    ViewModel.File.Close();
                    ViewModel.File.Dispose();
                    ViewModel.File = outStream;
                    // Rewinding lets the next sign, stamp or save read the new PDF from its start.
                    ViewModel.File.Position = 0;
                    break;
                case SignResult.NotFound:
                    Alert.Show("سرتیفیکیت یافت نشد", "مهر فایل", this);
                    outStream.Close();
                    outStream.Dispose();
                    break;
                case SignResult.Expired:
                    Alert.Show("تاریخ انقضای مهر گذشته است", "مهر فایل", this);
                    outStream.Close();
                    outStream.Dispose();
                    break;
            }
        }

        private async void BtnSignFile_Click(object sender, RoutedEventArgs e)
        {
            SignResult ret = SignResult.Success;
            ViewModel.Waiting = true;

            // Certificate lookup for the current user's national number runs off the UI thread;
            // `found` and `cert` are returned together as a tuple.
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = null;
            bool found = false;
            await Task.Run(() =>
            {
                (cert, found) = Signer.SelectCertificateFromList(true, User.CurrentUser.NationalNo);
            });

            // A false `found` means no matching certificate exists, whereas a null `cert` with
            // `found` true means none was chosen.
            if (!found)
            {
                ViewModel.Waiting = false;
                Alert.Show("سرتیفیکیتی یافت نشد", "امضای فایل", this);
                return;
            }

            if (cert == null)
            {
                ViewModel.Waiting = false;
                Alert.Show("سرتیفیکیتی انتخاب نشده است", "امضای فایل", this);
                return;
            }
            var outStream = new MemoryStream();

            try
            {
                await Task.Run(() =>
                {
                    // Same flow as stamping, but the user's selected certificate is used instead
                    // of the company PFX.
                    ret = PdfSigner.WithCertificate(ViewModel.File, outStream, cert, true, false);
                });
            }
            catch (Exception ex)
            {
                ViewModel.Waiting = false;
                outStream.Dispose();
                Alert.Show(ex.Message, "امضای فایل", this);
                return;
            }
            ViewModel.Waiting = false;

            switch (ret)
            {
                case SignResult.Success:
                    Alert.Show("با موفقیت امضا شد", "امضای فایل", this);
                    ViewModel.File.Close();
                    ViewModel.File.Dispose();
                    ViewModel.File = outStream;
                    ViewModel.File.Position = 0;
                    break;
                case SignResult.NotFound:
                    Alert.Show("سرتیفیکیت یافت نشد", "امضای فایل", this);
                    outStream.Close();
                    outStream.Dispose();
                    break;
                case SignResult.Expired:
                    Alert.Show("تاریخ انقضای امضا گذشته است", "امضای فایل", this);
                    outStream.Close();
                    outStream.Dispose();
                    break;
            }
        }

        private void Button_Drop(object sender, DragEventArgs e)
        {
            // The "FileNameW" data format yields the dropped paths as a string array, and only the
            // first path is used.
            string[] files = (string[])e.Data.GetData("FileNameW");
            var file = files[0];
            // The comparison is case-sensitive, so "letter.pdf" is accepted but "LETTER.PDF" is
            // ignored.
            if (Path.GetExtension(file) == ".pdf")
            {
                if (ViewModel.File != null)
                {
                    ViewModel.File.Close();
                    ViewModel.File.Dispose();
                    ViewModel.File = null;
                }
                // `FileStream` with `FileMode.Open` and no access argument opens the existing file
                // for read and write, keeping it open until the stream is replaced or the window
                // closes.
                var fileStream = new FileStream(file, FileMode.Open);
                ViewModel.File = fileStream;
            }
        }
    }
}
