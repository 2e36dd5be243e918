/*
 * Lets an administrator edit the HTML template stored in ../template/paper.html through the
 * HtmlEdit1 editor, save it back to disk, or load paper_default.html into the editor as a starting
 * point. Non-admin sessions are sent to the intro page before anything else runs.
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
    public partial class salary_salary_paper : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["isadmin"] == null || Session["isadmin"].ToString() != "1")
            {
                // Response.Redirect(url) ends the response, so non-admins never reach the template
                // read below.
                Response.Redirect("salary_salary_intro.aspx");
            }
            if (!Page.IsPostBack)
            {
                lbl_tip.Text = " 1.在用户查询工资时，会用Excel里的数据替换 {} 里面的内容。 <br />\r\n" +
                    "    2.本系统由<a target=\"_blank\" href=http://www.vendor.example>示例工作室</a>开发 <br />\r\n" +
                    "    ";
                // Loaded only on the first request, so edits posted back are not overwritten by
                // the file on disk.
                HtmlEdit1.Text = System.IO.File.ReadAllText(Server.MapPath("../template/paper.html"),Encoding.UTF8);
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // WriteAllText without an encoding writes UTF-8, which matches the UTF-8 read in
            // Page_Load.
            System.IO.File.WriteAllText(Server.MapPath("../template/paper.html"),HtmlEdit1.Text);
            // Redirecting back reloads the page as a fresh GET, so the editor shows the file as it
            // was just saved.
            Response.Redirect("salary_salary_paper.aspx");
        }

        protected void btn_read_default_Click(object sender, EventArgs e)
        {
            // Fills the editor only; paper.html stays unchanged until Save is clicked.
            HtmlEdit1.Text = System.IO.File.ReadAllText(Server.MapPath("../template/paper_default.html"),Encoding.UTF8);

        }

    }


}
