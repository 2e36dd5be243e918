/*
 * Starts and drives the web site for tests over real HTTP. WebSite picks a free loopback port,
 * runs the repository's web/start script for a temp folder, and polls until the site answers. Its
 * Dispose runs web/stop and deletes the folder, and it also writes the workbooks the site reads.
 * Browser keeps cookies across requests and remembers the last page's HTML, so Post and PostFile
 * can send that page's hidden WebForms fields back along with the caller's. Requests block on
 * .Result, and any non-200 answer read through Read throws with the page text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Salary.Web.Tests
{
    /// <summary>
    /// The site as web/start starts it (nginx and fastcgi-mono-server4), from a copy in a temp
    /// folder on a free 127.0.0.1 port; web/stop stops it.
    /// </summary>
    public sealed class WebSite : IDisposable
    {
        /// <summary>
        /// Unique per instance, so sites started side by side, or folders left behind, never share
        /// files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "salary-web-" + Guid.NewGuid().ToString("N"));
        public readonly Uri Address;

        public WebSite()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // script can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Address = new Uri("http://127.0.0.1:" + port + "/");
            // The script receives the port and the folder as arguments.
            Run("start", port.ToString(), Folder);

            using (HttpClient client = new HttpClient())
            {
                // Polls every half second for up to two minutes, which is about 240 tries.
                DateTime deadline = DateTime.Now.AddMinutes(2);
                while (true)
                {
                    try
                    {
                        // The site counts as up only when 1.js is served with 200; any other
                        // status just waits for the next try.
                        if (client.GetAsync(new Uri(Address, "1.js")).Result.StatusCode == HttpStatusCode.OK)
                            return;
                    }
                    catch (AggregateException) when (DateTime.Now < deadline)
                    {
                    }
                    // Connection errors are swallowed only before the deadline; after it, the
                    // AggregateException escapes. A non-200 answer that lasts past the deadline
                    // ends here instead.
                    if (DateTime.Now > deadline)
                        throw new TimeoutException("the site does not answer at " + Address);
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>A file of the served copy, by its path under the site's root.</summary>
        public string File(string path) => Path.Combine(Folder, "site", path);

        public void Dispose()
        {
            // Stops the site before its folder is deleted.
            Run("stop", Folder);
            Directory.Delete(Folder, true);
        }

        private static void Run(string script, params string[] args)
        {
            // Walks up from the test binaries' folder to the one holding Salary.sln, where the web
            // scripts are found.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!System.IO.File.Exists(Path.Combine(dir, "Salary.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            // Each argument is wrapped in single quotes for bash, so a folder path containing
            // spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("bash", string.Join(" ", new[] { Path.Combine(dir, "web", script) }.Concat(args).Select(a => "'" + a + "'")))
            {
                UseShellExecute = false
            };
            using (Process process = Process.Start(info))
            {
                // Waits up to ten minutes (600000 ms); a timeout and a non-zero exit code both
                // throw.
                if (!process.WaitForExit(10 * 60 * 1000) || process.ExitCode != 0)
                    throw new InvalidOperationException("web/" + script + " failed");
            }
        }

        /// <summary>Writes a workbook the way Excel does: text in the shared-string table, numbers as numbers.</summary>
        public static void WriteWorkbook(string file, params object[][] rows)
        {
            // Creates the target folder first, since creating the file fails when its folder is
            // missing.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (SpreadsheetDocument doc = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = doc.AddWorkbookPart();
                workbook.Workbook = new Workbook();
                // Every string cell appends its own shared-string item, so repeated text is stored
                // more than once. The cell holds that item's index.
                SharedStringTable strings = new SharedStringTable();
                workbook.AddNewPart<SharedStringTablePart>().SharedStringTable = strings;
                SheetData data = new SheetData();
                for (int r = 0; r < rows.Length; r++)
                {
                    // Row indexes start at 1, as the spreadsheet format requires.
                    Row row = new Row { RowIndex = (uint)r + 1 };
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        // The column letter is 'A' plus the column index, so the third value of
                        // the second row goes to C2.
                        Cell cell = new Cell { CellReference = (char)('A' + c) + (r + 1).ToString() };
                        if (rows[r][c] is string text)
                        {
                            strings.Append(new SharedStringItem(new Text(text)));
                            cell.DataType = CellValues.SharedString;
                            // Count is taken after appending, so the first string gets index 0,
                            // the next gets 1, and so on.
                            cell.CellValue = new CellValue((strings.Count() - 1).ToString());
                        }
                        else
                        {
                            // Numbers use the invariant culture, so 7450.5 is written with a point
                            // whatever the machine's culture.
                            cell.CellValue = new CellValue(Convert.ToString(rows[r][c], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        row.Append(cell);
                    }
                    data.Append(row);
                }
                WorksheetPart worksheet = workbook.AddNewPart<WorksheetPart>();
                worksheet.Worksheet = new Worksheet(data);
                // The sheet list is added after the worksheet part exists, because the sheet
                // refers to that part by its relationship id.
                workbook.Workbook.AppendChild(new Sheets(new Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = "Sheet1" }));
            }
        }

        /// <summary>The employee list the login and the staff page read: 员工号, 密码, 姓名, 部门, 管理员.</summary>
        public void WriteEmployees(params string[][] rows)
        {
            // Prepends the header row and turns each string row into an object row, so every cell,
            // digits included, is written as shared-string text.
            WriteWorkbook(File("app_data/员工列表.xlsx"), new[] { new object[] { "员工号", "密码", "姓名", "部门", "管理员" } }.Concat(rows.Select(r => r.Cast<object>().ToArray())).ToArray());
        }
    }

    /// <summary>A browser's part: cookies, and posting a WebForms page back with its hidden fields.</summary>
    public sealed class Browser : IDisposable
    {
        /// <summary>The names of a content page's controls start with this.</summary>
        public const string Content = "ctl00$ContentPlaceHolder2$";
        /// <summary>
        /// One client per browser, each with its own cookie container, so every Browser keeps its
        /// own session.
        /// </summary>
        private readonly HttpClient client;

        public Browser(WebSite site)
        {
            // BaseAddress lets callers pass paths relative to the site root.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = site.Address };
        }

        /// <summary>The last page's HTML; set, it is a form that another browser loaded.</summary>
        public string Html { get; set; } = "";

        /// <summary>
        /// Goes through Read, so the page becomes Html and a non-200 status throws.
        /// </summary>
        public string Get(string path) => Read(client.GetAsync(path).Result);

        /// <summary>
        /// Unlike Get, this neither throws nor changes Html on a non-200 answer; the status is
        /// returned through the out parameter.
        /// </summary>
        public byte[] GetBytes(string path, out HttpStatusCode status)
        {
            HttpResponseMessage response = client.GetAsync(path).Result;
            status = response.StatusCode;
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>Posts the last page's form to <paramref name="path"/> with its hidden fields and these.</summary>
        public string Post(string path, params (string Name, string Value)[] fields)
        {
            // Hidden fields come first, then the caller's fields; both names and values are
            // URL-encoded.
            string body = string.Join("&", Hidden().Concat(fields).Select(f => WebUtility.UrlEncode(f.Name) + "=" + WebUtility.UrlEncode(f.Value)));
            return Read(client.PostAsync(path, new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result);
        }

        /// <summary>The same with a file, as multipart/form-data.</summary>
        public string PostFile(string path, string fileField, byte[] file, params (string Name, string Value)[] fields)
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (var field in Hidden().Concat(fields))
                content.Add(new StringContent(field.Value), "\"" + field.Name + "\"");
            // The file part always carries the file name upload.xlsx.
            content.Add(new ByteArrayContent(file), "\"" + fileField + "\"", "\"upload.xlsx\"");
            return Read(client.PostAsync(path, content).Result);
        }

        /// <summary>The name and value of every input of the last page, in order.</summary>
        public List<(string Name, string Value)> Inputs(string namePrefix)
        {
            // Matches only tags that begin with "<input " and reads name and value as
            // double-quoted attributes. A missing attribute gives an empty string, and values are
            // HTML-decoded.
            return Regex.Matches(Html, "<input [^>]*>").Cast<Match>()
                .Select(m => (Name: Attribute(m.Value, "name"), Value: Attribute(m.Value, "value")))
                .Where(i => i.Name.StartsWith(namePrefix)).ToList();
        }

        private IEnumerable<(string Name, string Value)> Hidden()
        {
            // Hidden state is every input whose name starts with two underscores, minus the event
            // target and argument, which callers set themselves when they raise a postback.
            return Inputs("__").Where(i => i.Name != "__EVENTTARGET" && i.Name != "__EVENTARGUMENT");
        }

        private static string Attribute(string tag, string name)
        {
            // The leading space stops, for example, a data-name attribute from matching name.
            Match m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : "";
        }

        private string Read(HttpResponseMessage response)
        {
            // Html is set before the status check, so both the thrown message and Html afterwards
            // hold the error page.
            Html = response.Content.ReadAsStringAsync().Result;
            if (response.StatusCode != HttpStatusCode.OK)
                throw new InvalidOperationException((int)response.StatusCode + " from " + response.RequestMessage.RequestUri + "\n" + Html);
            return Html;
        }

        public void Dispose() => client.Dispose();
    }
}
