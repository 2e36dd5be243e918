/*
 * Tests the program's Ftp client against an in-process passive-mode FTP server that serves a
 * temporary folder on a loopback port. Each test builds a client with Client(), which sends the
 * client's Complete, Error and ProgressChanged events into the shared events list, so tests can
 * assert which events fired and in what order. Put and Local map slash-separated remote paths onto
 * files under the server's Root, to seed remote files and check results on disk. FtpServer accepts
 * control connections in a background loop and serves each one on its own task. Every transfer
 * command in a session must follow a PASV.
 */
extern alias program;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Ftp = program::Salary.Classes.Ftp;

namespace Salary.Tests
{
    /// <summary>
    /// The FTP client the documents, invoices, formal invoices and salary files go through,
    /// against a small passive-mode FTP server over a temp folder on a free port of 127.0.0.1.
    /// </summary>
    public class FtpTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// server, port and root folder, and Dispose removes them when the test ends.
        /// </summary>
        private readonly FtpServer server = new FtpServer();
        /// <summary>
        /// Holds "complete", "error" or "progress N" in the order the client raised them; tests
        /// compare whole sequences, so any extra or missing event fails them.
        /// </summary>
        private readonly List<string> events = new List<string>();

        private Ftp Client(string folder = "", string password = FtpServer.Password)
        {
            // The user name is never checked: the server answers USER with 331 whatever the name,
            // so only the password decides the login.
            var ftp = new Ftp("127.0.0.1:" + server.Port + folder, "user", password);
            ftp.Complete += status => events.Add("complete");
            ftp.Error += error => events.Add("error");
            ftp.ProgressChanged += percent => events.Add("progress " + percent);
            return ftp;
        }

        /// <summary>
        /// Turns a remote path into the file under Root, e.g. "Docs/12/100001.pdf" becomes Root +
        /// "Docs" + "12" + "100001.pdf" joined with the platform's separator.
        /// </summary>
        private string Local(string path) => Path.Combine(server.Root, path.Replace('/', Path.DirectorySeparatorChar));

        private void Put(string path, string text)
        {
            // File.WriteAllText does not create folders, so the parent folders of the remote file
            // are made first.
            Directory.CreateDirectory(Path.GetDirectoryName(Local(path)));
            File.WriteAllText(Local(path), text);
        }

        public void Dispose() => server.Dispose();

        [Fact]
        public async Task UploadFile_stores_a_document_under_the_company_folder()
        {
            // AddDocument: CreateDirectory("{FTPDocumentsPath}/{CompanyId}") then "{ShownId}{ext}".
            var source = Path.Combine(server.Root, "..", Path.GetRandomFileName());
            // The source sits beside Root, not inside it, so it is not part of the served tree;
            // Dispose still removes it because it deletes Root's parent folder.
            File.WriteAllText(source, "scan");
            var ftp = Client();

            // The folder is made first because the server's STOR only calls File.Create, which
            // cannot create missing folders.
            await ftp.CreateDirectory("Docs/12");
            await ftp.UploadFile("100001.pdf", source, "Docs/12");

            Assert.Equal("scan", File.ReadAllText(Local("Docs/12/100001.pdf")));
            // An upload raises "progress 100" twice and then "complete"; the exact sequence is
            // asserted.
            Assert.Equal(new[] { "progress 100", "progress 100", "complete" }, events);
        }

        [Fact]
        public async Task Upload_reports_an_error_instead_of_complete_when_it_fails()
        {
            var ftp = Client();

            // The local source file does not exist, so this upload fails before any data reaches
            // the server.
            await ftp.UploadFile("a.pdf", Path.Combine(server.Root, "missing.pdf"), "Docs");
            // "NoFolder" is missing on the server, so File.Create inside the server's STOR throws,
            // the session ends and the control connection is dropped.
            await ftp.UploadAsync("NoFolder", "a.pdf", new MemoryStream(new byte[] { 1 }), CancellationToken.None);

            // Each of the two failures raises exactly one error, and neither raises complete.
            Assert.Equal(2, events.Count(e => e == "error"));
            Assert.DoesNotContain("complete", events);
        }

        [Fact]
        public async Task A_server_given_with_a_backslash_folder_uploads_into_that_folder()
        {
            // SalaryPages/UploadFile: FTPSalaryServer + "\\" + InsuranceFileFtpLocaton.
            Directory.CreateDirectory(Local("Insurance"));
            // The remote folder argument is empty, so the file lands in the folder given after the
            // port; the test shows the backslash form reaching Root/Insurance.
            await Client("\\Insurance").UploadAsync("", "DSKWOR00.DBF", new MemoryStream(Encoding.ASCII.GetBytes("rows")), CancellationToken.None);

            Assert.Equal("rows", File.ReadAllText(Local("Insurance/DSKWOR00.DBF")));
        }

        [Fact]
        public async Task DownLoadAcync_writes_the_remote_file_into_the_stream()
        {
            Put("Docs/12/100001.pdf", "scan");
            var output = new MemoryStream();

            await Client().DownLoadAcync("Docs/12", "100001.pdf", output, CancellationToken.None);

            Assert.Equal("scan", Encoding.ASCII.GetString(output.ToArray()));
            // Only the final event is checked; the progress events raised before it are not
            // asserted.
            Assert.Equal("complete", events[events.Count - 1]);
        }

        [Fact]
        public async Task Downloading_a_missing_or_cancelled_file_reports_an_error()
        {
            Put("Docs/1.pdf", "scan");
            var ftp = Client();

            // 2.pdf does not exist, so the server answers RETR with 550 without opening the data
            // connection.
            await ftp.DownLoadAcync("Docs", "2.pdf", new MemoryStream(), CancellationToken.None);
            // A token that is already cancelled; the download must still end in an error event,
            // not a complete event.
            await ftp.DownLoadAcync("Docs", "1.pdf", new MemoryStream(), new CancellationToken(true));

            Assert.Equal(new[] { "error", "error" }, events);
        }

        [Fact]
        public async Task FileExists_matches_whole_names_and_is_false_for_a_missing_folder()
        {
            Put("Docs/12/100001.pdf", "scan");
            var ftp = Client();

            Assert.True(await ftp.FileExists("Docs/12", "100001.pdf"));
            // The name without its extension must not count as a match.
            Assert.False(await ftp.FileExists("Docs/12", "100001"));
            // The folder Docs/13 does not exist, and this must give false rather than an
            // exception.
            Assert.False(await ftp.FileExists("Docs/13", "100001.pdf"));
            // FileExists raises no events on any of these results, including the missing folder.
            Assert.Empty(events);
        }

        [Fact]
        public async Task A_refused_login_is_reported_as_an_error_not_as_no_file()
        {
            Put("Docs/12/100001.pdf", "scan");
            var ftp = Client(password: "wrong");

            // With a refused login FileExists still returns false and GetDirectory returns an
            // empty string, but each also raises one error, so a caller can tell a refusal from a
            // missing file.
            Assert.False(await ftp.FileExists("Docs/12", "100001.pdf"));
            Assert.Equal(string.Empty, await ftp.GetDirectory("Docs/12"));
            Assert.Equal(new[] { "error", "error" }, events);
        }

        [Fact]
        public async Task FactorIsExists_looks_for_the_code_as_a_pdf_on_the_invoice_server()
        {
            // The invoice is put in the server's root folder, named by its code plus ".pdf".
            Put("12345.pdf", "invoice");
            // The program's settings class is internal: its indexer is reached by reflection.
            var settings = typeof(Ftp).Assembly.GetType("Salary.Properties.Settings").GetProperty("Default").GetValue(null);
            var item = settings.GetType().GetProperty("Item", new[] { typeof(string) });
            var names = new[] { "FTPInvoiceServer", "FTPInvoiceUserName", "FTPInvoicePassword" };
            // The current values of the three settings are saved first, because Settings.Default
            // is shared by the whole test process and the finally block must put them back.
            var saved = Array.ConvertAll(names, n => item.GetValue(settings, new object[] { n }));
            var values = new[] { "ftp://127.0.0.1:" + server.Port, "user", FtpServer.Password };
            for (int i = 0; i < names.Length; i++)
                item.SetValue(settings, values[i], new object[] { names[i] });
            try
            {
                // 12345.pdf exists on the server; 1234.pdf does not, so only whole codes match.
                Assert.True(await Ftp.FactorIsExists(12345));
                Assert.False(await Ftp.FactorIsExists(1234));
            }
            finally
            {
                // The saved values are restored even when an assertion fails, so later tests read
                // the original settings.
                for (int i = 0; i < names.Length; i++)
                    item.SetValue(settings, saved[i], new object[] { names[i] });
            }
        }

        [Fact]
        public async Task GetDirectory_lists_one_name_a_line_and_a_missing_folder_as_empty()
        {
            Put("Docs/12/100001.pdf", "a");
            Put("Docs/12/100002.jpg", "b");
            var ftp = Client();

            var listing = await ftp.GetDirectory("Docs/12");
            var missing = await ftp.GetDirectory("Docs/13");

            // The names are split on CRLF and sorted, because Directory.GetFileSystemEntries on
            // the server does not promise an order.
            Assert.Equal(new[] { "100001.pdf", "100002.jpg" }, listing.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).OrderBy(n => n));
            // A missing folder gives an empty string and, as the next line checks, raises no
            // error.
            Assert.Equal(string.Empty, missing);
            Assert.Empty(events);
        }

        [Fact]
        public async Task CreateDirectory_makes_the_missing_levels_and_keeps_existing_ones()
        {
            Put("Docs/keep.pdf", "a");

            // The path mixes both separators, and only Docs exists. Docs gets a 550 from MKD, but
            // the server still calls Directory.CreateDirectory, which leaves an existing folder
            // and its files alone.
            await Client().CreateDirectory("Docs\\12/3");

            Assert.True(Directory.Exists(Local("Docs/12/3")));
            Assert.True(File.Exists(Local("Docs/keep.pdf")));
            Assert.Empty(events);
        }

        [Fact]
        public async Task DeleteFile_removes_the_file_and_reports_a_missing_one()
        {
            Put("Docs/12/100001.pdf", "scan");
            var ftp = Client();

            Assert.True(await ftp.DeleteFile("Docs/12", "100001.pdf"));
            // The second delete finds no file: the server answers 550, the client returns false
            // and raises exactly one error.
            Assert.False(await ftp.DeleteFile("Docs/12", "100001.pdf"));

            Assert.False(File.Exists(Local("Docs/12/100001.pdf")));
            Assert.Equal(new[] { "error" }, events);
        }

        /// <summary>
        /// Passive mode only: one data connection per transfer, named by PASV. Paths are relative
        /// to the folder it serves; one user with <see cref="Password"/>.
        /// </summary>
        private sealed class FtpServer : IDisposable
        {
            /// <summary>
            /// PASS compares its trimmed argument with this value exactly.
            /// </summary>
            public const string Password = "secret";
            /// <summary>
            /// Port 0 lets the OS choose a free port; Port reads the chosen one from LocalEndpoint,
            /// which only has it after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// A fresh GUID folder per server keeps parallel test instances apart; Dispose deletes
            /// this GUID folder, the parent of Root.
            /// </summary>
            public string Root { get; } = Path.Combine(Path.GetTempPath(), "FtpTests-" + Guid.NewGuid().ToString("N"), "root");
            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            public FtpServer()
            {
                Directory.CreateDirectory(Root);
                listener.Start();
                // The accept loop runs for the server's whole life, and each control connection is
                // served on its own task, so one session never blocks another.
                Task.Run(async () =>
                {
                    while (true)
                    {
                        var client = await listener.AcceptTcpClientAsync();
                        _ = Task.Run(() => Serve(client));
                    }
                });
            }

            public void Dispose()
            {
                listener.Stop();
                // Deleting Root's parent also removes files that tests wrote beside Root.
                Directory.Delete(Path.GetDirectoryName(Root), true);
            }

            /// <summary>
            /// Runs one control session line by line. The session keeps its own current folder,
            /// starting at "/", and the data listener opened by its latest PASV. It sends the 220
            /// greeting first, because a client waits for it before sending USER.
            /// </summary>
            private void Serve(TcpClient client)
            {
                using (client)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    // No BOM, so the first bytes on the wire are "220"; AutoFlush sends each reply
                    // at once, and FTP replies end in CRLF.
                    var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
                    string folder = "/", line;
                    TcpListener data = null;
                    writer.WriteLine("220 ready");
                    while ((line = reader.ReadLine()) != null)
                    {
                        var space = line.IndexOf(' ');
                        // The command is the text before the first space, in upper case, and the
                        // argument is the trimmed rest: "stor a b.pdf" gives STOR and "a b.pdf".
                        var command = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                        var argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                        // A relative argument is joined to the current folder: at "/Docs", "12"
                        // gives "/Docs/12"; at "/", TrimEnd leaves an empty string, so "12" gives
                        // "/12".
                        var name = argument.StartsWith("/") ? argument : folder.TrimEnd('/') + "/" + argument;
                        // Slashes at both ends are trimmed because Path.Combine would return a
                        // rooted second part on its own and drop Root.
                        var path = Path.Combine(Root, name.Trim('/'));
                        switch (command)
                        {
                            case "USER": writer.WriteLine("331 password please"); break;
                            // Only PASS looks at the password; the other commands don't check
                            // whether the login succeeded.
                            case "PASS": writer.WriteLine(argument == Password ? "230 logged in" : "530 login incorrect"); break;
                            case "PWD": writer.WriteLine("257 \"" + folder + "\""); break;
                            case "CWD":
                                // The current folder changes only when the target exists, and it
                                // keeps the slash form so later arguments join onto it.
                                if (Directory.Exists(path)) folder = name;
                                writer.WriteLine(Directory.Exists(path) ? "250 ok" : "550 no such folder");
                                break;
                            case "PASV":
                                data = new TcpListener(IPAddress.Loopback, 0);
                                data.Start();
                                var port = ((IPEndPoint)data.LocalEndpoint).Port;
                                // The port is sent as two bytes, high then low: port 50123 gives
                                // 195,203, since 195 * 256 + 203 = 50123.
                                writer.WriteLine($"227 Entering Passive Mode (127,0,0,1,{port / 256},{port % 256})");
                                break;
                            case "NLST":
                                // Lists the names of both files and subfolders of path, each
                                // ending in CRLF; with no argument, path is the current folder.
                                Transfer(writer, data, s => { var b = Encoding.UTF8.GetBytes(string.Concat(Array.ConvertAll(Directory.GetFileSystemEntries(path), e => Path.GetFileName(e) + "\r\n"))); s.Write(b, 0, b.Length); });
                                break;
                            case "RETR":
                                // A missing file gets 550 without a data connection being
                                // accepted.
                                if (File.Exists(path)) Transfer(writer, data, s => { using (var f = File.OpenRead(path)) f.CopyTo(s); });
                                else writer.WriteLine("550 no such file");
                                break;
                            case "STOR":
                                // Creates or overwrites the file and copies until the client
                                // closes the data connection.
                                Transfer(writer, data, s => { using (var f = File.Create(path)) s.CopyTo(f); });
                                break;
                            case "SIZE": writer.WriteLine(File.Exists(path) ? "213 " + new FileInfo(path).Length : "550 no such file"); break;
                            case "DELE":
                                // The reply is sent before the delete, so the client hears 550 for
                                // a missing file; File.Delete does not throw for a missing file in
                                // an existing folder.
                                writer.WriteLine(File.Exists(path) ? "250 deleted" : "550 no such file");
                                File.Delete(path);
                                break;
                            case "MKD":
                                // An existing folder gets 550, and Directory.CreateDirectory then
                                // leaves it as it is.
                                writer.WriteLine(Directory.Exists(path) ? "550 exists" : "257 created");
                                Directory.CreateDirectory(path);
                                break;
                            // Returning leaves the using blocks, which close the stream and the
                            // connection.
                            case "QUIT": writer.WriteLine("221 bye"); return;
                            // Any other command gets 200, so client commands this server does not
                            // model still succeed.
                            default: writer.WriteLine("200 ok"); break;
                        }
                    }
                }
            }

            /// <summary>
            /// Sends 150, accepts one connection on the listener from the latest PASV, runs the
            /// copy, and closes the data stream before sending 226. This way the client has all the
            /// data when it reads the final reply. Stopping the listener means the next transfer
            /// needs a new PASV.
            /// </summary>
            private static void Transfer(StreamWriter writer, TcpListener data, Action<Stream> copy)
            {
                writer.WriteLine("150 opening data connection");
                using (var connection = data.AcceptTcpClient())
                using (var stream = connection.GetStream())
                    copy(stream);
                data.Stop();
                writer.WriteLine("226 transfer complete");
            }
        }
    }
}
