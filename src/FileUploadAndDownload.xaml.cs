/*
 * A WPF user control that runs batches of FTP downloads, uploads and deletes through one
 * Classes.Ftp client built from application settings, exposing progress as bindable dependency
 * properties. The constructor subscribes to the client's Complete, Error and ProgressChanged
 * events, and those handlers write the same InOperating, Progress, hasError and Error state that
 * each Start method resets. Files are handled one at a time, each awaited before the next, with
 * the cancellation token and error flag checked before every file. Cancel trips a single token
 * source that is never replaced.
 */
using Salary.Properties;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using FirstFloor.ModernUI.Presentation;
using System.Windows.Media;

namespace Salary
{
    public class UploadDownloadArg
    {
        public UploadDownloadArg()
        {

        }
        /// <summary>
        /// Pairs a stream with the remote file name; nothing in this control disposes the stream,
        /// so the caller keeps ownership of it.
        /// </summary>
        public UploadDownloadArg(Stream stream, string fileName)
        {
            this.Stream = stream;
            this.FileName = fileName;
        }

        public Stream Stream { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// FileUploadAndDownload.xaml 的交互逻辑
    /// </summary>
    public partial class FileUploadAndDownload : UserControl
    {
        private Classes.Ftp ftp;

        /// <summary>
        /// Set only by the ftp Error handler and cleared at the start of each Start method; the
        /// loops read it before every file to stop early.
        /// </summary>
        private bool hasError = false;

        public static readonly DependencyProperty InOperatingProperty =
            DependencyProperty.Register("InOperating", typeof(bool), typeof(FileUploadAndDownload), new PropertyMetadata(false));

        [EditorBrowsable(EditorBrowsableState.Always), Description("In downloading or uploading")]
        public bool InOperating
        {
            get
            {
                return (bool)this.GetValue(InOperatingProperty);
            }
            private set
            {
                this.SetValue(InOperatingProperty, value);
            }
        }

        /// <summary>
        /// Holds the percent passed by ftp.ProgressChanged during downloads and uploads;
        /// StartDeleteAsync instead sets it to 0 before and 100 after each file.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(FileUploadAndDownload), new PropertyMetadata(0d));

        [EditorBrowsable(EditorBrowsableState.Always), Description("Progress")]
        public double Progress
        {
            get
            {
                return (double)this.GetValue(ProgressProperty);
            }
            private set
            {
                this.SetValue(ProgressProperty, value);
            }
        }

        public static readonly DependencyProperty TotalFilesProperty =
            DependencyProperty.Register("TotalFiles", typeof(int), typeof(FileUploadAndDownload), new PropertyMetadata(0));

        [EditorBrowsable(EditorBrowsableState.Always), Description("Total Files")]
        public int TotalFiles
        {
            get
            {
                return (int)this.GetValue(TotalFilesProperty);
            }
            private set
            {
                this.SetValue(TotalFilesProperty, value);
            }
        }

        /// <summary>
        /// One-based position of the file being handled: set to 1 at start, then to the loop
        /// counter before each file, so with 3 files it reads 1, 2, 3; the Complete handler
        /// compares it with TotalFiles to spot the last file.
        /// </summary>
        public static readonly DependencyProperty CurrentFileIndexProperty =
          DependencyProperty.Register("CurrentFileIndex", typeof(int), typeof(FileUploadAndDownload), new PropertyMetadata(0));

        [EditorBrowsable(EditorBrowsableState.Always), Description("CurrentFileIndex")]
        public int CurrentFileIndex
        {
            get
            {
                return (int)this.GetValue(CurrentFileIndexProperty);
            }
            private set
            {
                this.SetValue(CurrentFileIndexProperty, value);
            }
        }

        /// <summary>
        /// No default metadata, so it starts null; the Start methods replace null with an empty
        /// string before use.
        /// </summary>
        public static readonly DependencyProperty FtpPathProperty =
            DependencyProperty.Register("FtpPath", typeof(string), typeof(FileUploadAndDownload));

        [EditorBrowsable(EditorBrowsableState.Always), Description("FtpPath")]
        public string FtpPath
        {
            get
            {
                return (string)this.GetValue(FtpPathProperty);
            }
            set
            {
                this.SetValue(FtpPathProperty, value);
            }
        }
        public string Error { get; private set; }

        /// <summary>
        /// One source per control instance; after Cancel, IsCancellationRequested stays true, so
        /// every later Start call stops at its first file and returns (false, Error) with Error
        /// just reset to empty.
        /// </summary>
        private CancellationTokenSource CancelationToken = new CancellationTokenSource();
        public FileUploadAndDownload()
        {
            InitializeComponent();
            ftp = new Salary.Classes.Ftp(Settings.Default.FTPDocumentsServer, Settings.Default.FTPDocumentsUserName, Settings.Default.FTPDocumentsPassword);
            // InOperating is cleared only once CurrentFileIndex equals TotalFiles, so with 3 files
            // a Complete raised while file 1 or 2 is in progress leaves it true.
            ftp.Complete += (error) =>
          {
              if (CurrentFileIndex == TotalFiles)
              {
                  InOperating = false;
              }
          };
            // Recording the error here is what the loops act on: the next file's check finds
            // hasError set and returns this stored message.
            ftp.Error += (error) =>
         {
             hasError = true;
             InOperating = false;
             Error = error;
         };
            ftp.ProgressChanged += (percent) =>
          {
              Progress = percent;
          };
        }

        public SolidColorBrush SelectedAccentColor
        {
            get
            {
                return new SolidColorBrush(AppearanceManager.Current.AccentColor);
            }
        }

        /// <summary>
        /// Passes FtpPath as it stands, without the empty-string fallback the Start methods apply.
        /// </summary>
        public async Task<bool> FileExists(string fileName)
        {
            return await ftp.FileExists(FtpPath, fileName);
        }

        /// <summary>
        /// This method clears InOperating itself only on an early stop; on a normal finish that is
        /// left to the Complete handler. An empty collection skips the loop and returns (true,
        /// empty). With 3 files and an Error during file 2, the third pass sets CurrentFileIndex to
        /// 3, sees hasError and returns (false, message); an error on the last file is caught
        /// instead by the final !hasError.
        /// </summary>
        public async Task<(bool success, string error)> StartDownload(ICollection<UploadDownloadArg> files)
        {
            Progress = 0;
            CurrentFileIndex = 1;
            InOperating = true;
            FtpPath = FtpPath ?? string.Empty;
            TotalFiles = files.Count;
            int fileIndex = 0;
            Error = string.Empty;
            hasError = false;
            foreach (var item in files)
            {
                fileIndex++;
                CurrentFileIndex = fileIndex;
                if (!CancelationToken.IsCancellationRequested && !hasError)
                {
                    await ftp.DownLoadAcync(FtpPath, item.FileName, item.Stream, CancelationToken.Token);
                }
                else
                {
                    InOperating = false;
                    return (false, Error);
                }
            }
            return (!hasError, Error);
        }

        /// <summary>
        /// Unlike the transfer methods, this one ends by clearing InOperating itself.
        /// </summary>
        public async Task<(bool success, string error)> StartDeleteAsync(ICollection<string> files)
        {
            Progress = 0;
            CurrentFileIndex = 1;
            InOperating = true;
            FtpPath = FtpPath ?? string.Empty;
            TotalFiles = files.Count;
            int fileIndex = 0;
            Error = string.Empty;
            hasError = false;
            foreach (var item in files)
            {
                fileIndex++;
                CurrentFileIndex = fileIndex;
                Progress = 0;
                if (!CancelationToken.IsCancellationRequested && !hasError)
                {
                    await ftp.DeleteFile(FtpPath, item);
                    Progress = 100;
                }
                else
                {
                    InOperating = false;
                    return (false, Error);
                }
            }
            InOperating = false;
            return (!hasError, Error);
        }
        /// <summary>
        /// Same flow as StartDownload, with UploadAsync in place of DownLoadAcync.
        /// </summary>
        public async Task<(bool success, string error)> StartUpload(ICollection<UploadDownloadArg> files)
        {
            Progress = 0;
            CurrentFileIndex = 1;
            InOperating = true;
            FtpPath = FtpPath ?? string.Empty;
            TotalFiles = files.Count;
            int fileIndex = 0;
            Error = string.Empty;
            hasError = false;
            foreach (var item in files)
            {
                fileIndex++;
                CurrentFileIndex = fileIndex;
                if (!CancelationToken.IsCancellationRequested && !hasError)
                {
                    await ftp.UploadAsync(FtpPath, item.FileName, item.Stream, CancelationToken.Token);
                }
                else
                {
                    InOperating = false;
                    return (false, Error);
                }
            }
            return (!hasError, Error);
           
        }

        public void Cancel()
        {
            CancelationToken.Cancel();
        }
    }
}
