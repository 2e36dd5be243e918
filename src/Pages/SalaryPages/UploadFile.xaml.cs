/*
 * A window that uploads one file to an FTP server as soon as it loads, shows the progress and
 * closes itself with DialogResult true when the upload completes. The upload runs on a thread-pool
 * task. The Ftp object's error, progress and complete events are passed to the UI thread through
 * the application dispatcher.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Salary.Classes;
using Salary.Properties;

namespace Salary.Pages.SalaryPages
{
    public partial class UploadFile
    {
        private string _uploadedFile;
        private string _fileName;

        public UploadFile(string uploadedFile, string fileName)
        {
            InitializeComponent();
            _uploadedFile = uploadedFile;
            _fileName = fileName;

            Loaded += UploadFile_Loaded;

        }

        private void UploadFile_Loaded(object sender, RoutedEventArgs e)
        {
            Task.Run(async () =>
            {
                // The server address and the upload folder are joined with a backslash; the
                // credentials come from the user settings.
                var ftp = new Ftp(Properties.Settings.Default.FTPSalaryServer + "\\" +
                                  Properties.Settings.Default.InsuranceFileFtpLocaton,
                    Properties.Settings.Default.FTPSalaryUserName,
                    Properties.Settings.Default.FTPSalaryPassword);

                // The handlers are attached before UploadFile starts, so events from the start of
                // the upload are received.
                ftp.ProgressChanged += Ftp_ProgressChanged;
                ftp.Complete += Ftp_Complete;
                ftp.Error += Ftp_Error;
                await ftp.UploadFile(_uploadedFile, _fileName);
            });
        }

        private void Ftp_Error(string error)
        {
            // The events are raised from the background task, so UI work is run through the
            // dispatcher with Invoke.
            App.Current.Dispatcher.Invoke(() =>
            {
                Alert.Show(error, "", this);
            });
        }

        private void Ftp_Complete(string error)
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                // DialogResult true tells the caller that the upload finished.
                DialogResult = true;
                Close();
            });
        }

        private void Ftp_ProgressChanged(int percent)
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                // The same percent value drives both the progress bar and its text.
                PbProgress.Value = percent;
                TbProgress.Text = percent.ToString();
            });
        }
    }
}
