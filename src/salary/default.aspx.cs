/*
 * Redirects each request for the site's default page to profile/salary_salary_intro.aspx, where
 * login and payslips live.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Drawing.Imaging;
namespace salary
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Redirect("profile/salary_salary_intro.aspx");
        }
    }

}
