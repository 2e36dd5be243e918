using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.profile
{
    public partial class salary : System.Web.UI.MasterPage
    {
        public string apppath = AppHelper.GetAppPath(); 
        protected void Page_Load(object sender, EventArgs e)
        {
            // With a flag other than null or "1", Visible is left as the markup set it.
            if (Session["isadmin"] == null)
            {
                navMenu.Visible = false;
            }
            else
            {
                if (Session["isadmin"].ToString() == "1")
                    navMenu.Visible = true;
            }

            CopyRight.Check(this.Page);
        }
        /// <summary>
        /// Prefix match, case-insensitive, against the app path plus "profile/" plus url. Returns
        /// "selected" when the executing page path starts with that string, or an empty string
        /// otherwise.
        /// </summary>
        public string GetCss(string url)
        {
            url = apppath + "profile/" + url;
            if (Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
            {
                return "selected";
            }
            else
            {
                return "";
            }
        }
    }
}
