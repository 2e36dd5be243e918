/*
 * Application class whose only active work is at startup. It registers the script name "jquery" to
 * ~/1.js, so ScriptManager resolves that name to the local file. The session, request, error and
 * end handlers are empty.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Configuration;
using helpdesk.helpdesk;
using System.IO;
namespace salary
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            // Registered once in Application_Start, before any page can ask ScriptManager for
            // "jquery".
            System.Web.UI.ScriptManager.ScriptResourceMapping.AddDefinition("jquery", new System.Web.UI.ScriptResourceDefinition
            {
                Path = "~/1.js"
            });
          
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {


        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
