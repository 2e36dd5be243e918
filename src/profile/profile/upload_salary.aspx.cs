/*
 * Uploads a file for the year and month given in the query string, storing it directly under
 * ../app_data/salary/. Page_Load builds the target file name into lbl_title on first load, and
 * Button1_Click reads the name back from that label on postback. IsInFolder then rejects any name
 * that resolves outside that exact folder before the upload is saved.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using helpdesk.helpdesk;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO;
namespace profile.profile
{
    public partial class upload_salary : System.Web.UI.Page
    {
        public string y = "";
        public string m = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["isadmin"] == null || Session["isadmin"].ToString() != "1")
            {
                Response.Redirect("salary_salary_intro.aspx");
            }
            // Read on every request, postbacks included, and may be null if the query string lacks
            // them.
            y = Request.QueryString["y"];
            m = Request.QueryString["m"];

            if (!Page.IsPostBack)
            {
                lbl_title.Text = Server.HtmlEncode(y + "年"+m+"月员工工资.xlsx");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The label keeps its text across postbacks, so this is the name built on first load,
            // not one taken from the form.
            string fileName = lbl_title.Text;
            string vDir = Server.MapPath("../app_data/salary/");
            string vFile = Server.MapPath("../app_data/salary/" + fileName);
            // A name such as "..\x" from the query string resolves to another directory and is
            // refused here.
            if (!IsInFolder(vFile, vDir))
            {
                Helper.Result(this, "文件名不正确");
                return;
            }
            f.SaveAs(vFile);
            Helper.Result(this, "操作成功");
        }

        private static bool IsInFolder(string file, string folder)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            // MapPath returns the folder with a trailing separator, while GetDirectoryName returns
            // none, so it is trimmed before comparing.
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Requires an exact directory match, so files in subfolders are refused as well as
            // files outside.
            return string.Equals(dir, baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }


}
