/*
 * Master page whose code-behind does nothing on load; its head, form and content placeholders come
 * from markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using helpdesk.helpdesk;
using System.Data.SqlClient;


namespace profile.profile
{
    public partial class simple : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }

}
