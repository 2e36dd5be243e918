/*
 * Sends a stored monthly salary workbook to the browser. The file is chosen by the y and m query
 * values, and the page first checks that the resolved path sits directly in app_data/salary. If
 * the check fails or the file is absent, a message is shown through Helper.Result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using helpdesk.helpdesk;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.Drawing.Imaging;
namespace profile.profile
{
    public partial class _salary : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string y = Request.QueryString["y"];
            string m = Request.QueryString["m"];
            // y and m are joined exactly as sent, so m must already be two digits to match the
            // names the list page links to (03, not 3).
            string fileName = y + "年"+m+"月员工工资.xlsx";
            string vDir = Server.MapPath("../app_data/salary/");
            string vFile = Server.MapPath("../app_data/salary/" + fileName);
            // IsInFolder runs before File.Exists, so a name that resolves to another directory is
            // refused without touching the disk.
            if (IsInFolder(vFile, vDir) && File.Exists(vFile))
            {
                FileStream oFile = new FileStream(vFile, FileMode.Open);
                // The whole file is buffered in one array, sized by the length cast to int.
                int FileSize = (int)oFile.Length;
                string ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                byte[] PhotoContent = new byte[FileSize];
                Stream oFileStream = oFile;
                oFileStream.Read(PhotoContent, 0, FileSize);
                Response.Charset = "utf-8";
                Response.ContentType = ContentType;
                // The name is URL-encoded from its UTF-8 bytes so the non-ASCII file name can
                // travel in the header; inline asks the browser to show it rather than save it.
                Response.AddHeader("Content-Disposition", "inline;filename=" + HttpUtility.UrlEncode(Encoding.UTF8.GetBytes(fileName)));
                Response.BinaryWrite(PhotoContent);
                oFile.Dispose();
                // Ends the response so no page markup is appended after the workbook bytes.
                Response.End();
            }
            else
            {
                Helper.Result(this, "文件不存在");
            }
        }

        /// <summary>
        /// Returns true only when the file's own directory equals the folder itself, compared
        /// case-insensitively after trimming trailing separators. For example, the folder
        /// ".../salary/" becomes ".../salary", and ".../salary/a.xlsx" matches it, while
        /// ".../salary/sub/a.xlsx" does not.
        /// </summary>
        private static bool IsInFolder(string file, string folder)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(dir, baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }

  

}
