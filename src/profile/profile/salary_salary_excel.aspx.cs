/*
 * Admin-only page that replaces two fixed spreadsheet files on the server. Sessions whose isadmin
 * flag is missing or not "1" are redirected to the intro page on every load, including postbacks.
 * Each upload button saves its own file input to a fixed path, overwriting the previous file. It
 * then reports success and points back to this page. A click with no file chosen does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.profile
{
    public partial class salary_salary_excel : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["isadmin"] == null || Session["isadmin"].ToString() != "1")
            {
                Response.Redirect("salary_salary_intro.aspx");

            }

        }

        protected void btn_upload_Click(object sender, EventArgs e)
        {
            if (!f.HasFile)
            {
                return;
            }
            // Overwrites the salary template workbook with the uploaded file, whatever its name or
            // content.
            f.SaveAs(Server.MapPath("../template/Salary_Template.xlsx"));
            Helper.Result(this, "操作成功", "salary_salary_excel.aspx");
        }

        protected void btn_upload2_Click(object sender, EventArgs e)
        {
            if (!f2.HasFile)
            {
                return;
            }
            // Overwrites the staff list workbook kept under app_data.
            f2.SaveAs(Server.MapPath("../app_data/员工列表.xlsx"));
            Helper.Result(this, "操作成功", "salary_salary_excel.aspx");
        }
    }
}
