/*
 * Wraps FtpWebRequest to list, check, make folders, delete, upload and download on one server.
 * Every request is built by CreateRequest, which joins the server root, a folder and a file name,
 * and most of them go through Send. Most failures go to Error rather than being thrown, so callers
 * get false, an empty string, or simply no Complete. Uploads and downloads move data through Copy,
 * which raises ProgressChanged as a percentage.
 */
using Salary.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Salary.Classes
{
    /// <summary>
    /// An FTP client for one server and account. Transfers report through the events: Progress
    /// while copying, then Complete, or Error with the server's message instead of throwing.
    /// </summary>
    public class Ftp
    {
        /// <summary>
        /// Copy reads and writes 64 KiB per step.
        /// </summary>
        private const int BufferSize = 64 * 1024;
        private readonly string server;
        private readonly NetworkCredential credential;

        /// <summary>
        /// Complete carries the server's closing reply after an upload and null after a download.
        /// </summary>
        public event UploadComplete Complete;
        public event UploadError Error;
        public event UploadProgress ProgressChanged;

        /// <summary>
        /// server may be "host", "ftp://host" or carry a folder, with / or \ separators.
        /// </summary>
        public Ftp(string server, string userName, string password)
        {
            var address = (server ?? string.Empty).Replace('\\', '/').TrimEnd('/');
            this.server = address.Contains("://") ? address : "ftp://" + address;
            credential = new NetworkCredential(userName, password);
        }

        /// <summary>
        /// Whether the invoice file {code}.pdf is on the invoice server.
        /// </summary>
        public static Task<bool> FactorIsExists(long code)
        {
            var ftp = new Ftp(Settings.Default.FTPInvoiceServer, Settings.Default.FTPInvoiceUserName, Settings.Default.FTPInvoicePassword);
            // An empty path searches the root folder of the invoice server, so code 1234 looks for
            // 1234.pdf there.
            return ftp.FileExists(string.Empty, code + ".pdf");
        }

        public async Task<bool> FileExists(string path, string fileName)
        {
            try
            {
                // The match ignores case, because ListNames gathers names into a case-insensitive
                // set.
                return (await ListNames(path)).Contains(fileName);
            }
            catch (WebException e)
            {
                // A 550 answer, as for a missing folder, just means no file. Other WebExceptions
                // are also reported through Error, and both cases return false.
                if (!Unavailable(e))
                    Error?.Invoke(e.Message);
                return false;
            }
        }

        /// <summary>
        /// The names in the folder, one per line.
        /// </summary>
        public async Task<string> GetDirectory(string path)
        {
            try
            {
                // Unlike FileExists, this returns the raw listing text without splitting or
                // trimming it.
                using (var response = await Send(path, null, WebRequestMethods.Ftp.ListDirectory))
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return await reader.ReadToEndAsync();
            }
            catch (WebException e)
            {
                // A folder not made yet lists as empty; any other failure is reported.
                if (!Unavailable(e))
                    Error?.Invoke(e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The server's "file unavailable" answer (550), as for a folder not made yet.
        /// </summary>
        private static bool Unavailable(WebException e)
        {
            // e.Response is null when no FTP reply came, as on a timeout, so such failures do not
            // count as 550.
            return (e.Response as FtpWebResponse)?.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable;
        }

        /// <summary>
        /// Makes the folder and the folders above it; existing ones are left as they are.
        /// </summary>
        public async Task CreateDirectory(string path)
        {
            var folder = string.Empty;
            foreach (var part in (path ?? string.Empty).Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each level is made in turn from the top. For "a\b" it sends MakeDirectory for
                // "/a" and then "/a/b".
                folder = folder + "/" + part;
                // Any WebException, as for a folder that already exists, is ignored without
                // raising Error, and the next level is still tried.
                try
                {
                    using (await Send(folder, null, WebRequestMethods.Ftp.MakeDirectory))
                    {
                    }
                }
                catch (WebException)
                {
                }
            }
        }

        public async Task<bool> DeleteFile(string path, string fileName)
        {
            try
            {
                // Returns true once the server answers. Unlike FileExists, a 550 for a missing
                // file is reported through Error as well.
                using (await Send(path, fileName, WebRequestMethods.Ftp.DeleteFile))
                    return true;
            }
            catch (WebException e)
            {
                Error?.Invoke(e.Message);
                return false;
            }
        }

        public async Task UploadFile(string remoteFileName, string localFile, string path = "")
        {
            try
            {
                // Only an IOException from opening the local file is caught here; transfer errors
                // are handled inside UploadAsync.
                using (var stream = File.OpenRead(localFile))
                    await UploadAsync(path, remoteFileName, stream, CancellationToken.None);
            }
            catch (IOException e)
            {
                Error?.Invoke(e.Message);
            }
        }

        public async Task UploadAsync(string path, string fileName, Stream input, CancellationToken token)
        {
            try
            {
                var request = CreateRequest(path, fileName, WebRequestMethods.Ftp.UploadFile);
                // Only the bytes from the current position are counted. A stream that cannot seek
                // gives 0, and Copy then reports only its final 100.
                long total = input.CanSeek ? input.Length - input.Position : 0;
                // The request stream is closed before the response is asked for, so the server's
                // reply follows the finished upload.
                using (var output = await request.GetRequestStreamAsync())
                    await Copy(input, output, total, token);
                // The server's closing reply ("226 Transfer complete.") goes to Complete.
                string status;
                using (var response = (FtpWebResponse)await request.GetResponseAsync())
                    status = response.StatusDescription;
                Complete?.Invoke(status);
            }
            catch (Exception e) when (e is WebException || e is IOException || e is OperationCanceledException)
            {
                Error?.Invoke(e.Message);
            }
        }

        public async Task DownLoadAcync(string path, string fileName, Stream output, CancellationToken token)
        {
            try
            {
                long total;
                // The size is fetched in its own request so progress can be given as a percentage.
                // A size of 0 or less leaves only the final 100.
                using (var sizeResponse = await Send(path, fileName, WebRequestMethods.Ftp.GetFileSize))
                    total = sizeResponse.ContentLength;
                using (var response = await Send(path, fileName, WebRequestMethods.Ftp.DownloadFile))
                using (var input = response.GetResponseStream())
                    await Copy(input, output, total, token);
                Complete?.Invoke(null);
            }
            catch (Exception e) when (e is WebException || e is IOException || e is OperationCanceledException)
            {
                Error?.Invoke(e.Message);
            }
        }

        private async Task Copy(Stream input, Stream output, long total, CancellationToken token)
        {
            var buffer = new byte[BufferSize];
            long done = 0;
            int read;
            // The loop reads until the input ends, and the token is passed to every read and
            // write.
            while ((read = await input.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
            {
                await output.WriteAsync(buffer, 0, read, token);
                done += read;
                if (total > 0)
                    ProgressChanged?.Invoke((int)(done * 100 / total));
            }
            // 100 is raised at the end even when no percentages came before.
            ProgressChanged?.Invoke(100);
        }

        private async Task<HashSet<string>> ListNames(string path)
        {
            using (var response = await Send(path, null, WebRequestMethods.Ftp.ListDirectory))
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                    names.Add(Path.GetFileName(line.Trim()));
                return names;
            }
        }

        private async Task<FtpWebResponse> Send(string path, string fileName, string method)
        {
            return (FtpWebResponse)await CreateRequest(path, fileName, method).GetResponseAsync();
        }

        private FtpWebRequest CreateRequest(string path, string fileName, string method)
        {
            var address = server;
            // Slashes are trimmed from both ends so none doubles at the joins. A null or empty
            // path addresses the server root.
            var folder = (path ?? string.Empty).Replace('\\', '/').Trim('/');
            if (folder.Length > 0)
                address += "/" + folder;
            if (!string.IsNullOrEmpty(fileName))
                address += "/" + fileName;
            else if (method == WebRequestMethods.Ftp.ListDirectory)
                address += "/";
            var request = (FtpWebRequest)WebRequest.Create(new Uri(address));
            request.Method = method;
            request.Credentials = credential;
            // Binary mode copies bytes unchanged, with no line-end conversion.
            request.UseBinary = true;
            return request;
        }
    }
}
