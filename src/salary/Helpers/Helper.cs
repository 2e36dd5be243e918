using System.Configuration;
using System.Web;
using System.Web.UI;

/// <summary>Messages to the browser and the site's connection string.</summary>
public static class Helper
{
    /// <summary>Shows <paramref name="msg"/> in an alert when the page has loaded.</summary>
    public static void Result(Page page, string msg)
    {
        Result(page, msg, null);
    }

    /// <summary>Shows <paramref name="msg"/> in an alert, then goes to <paramref name="url"/>.</summary>
    public static void Result(Page page, string msg, string url)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        if (!string.IsNullOrEmpty(url))
        {
            script += "location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';";
        }
        page.ClientScript.RegisterStartupScript(page.GetType(), "result", script, true);
    }

    /// <summary>The connection string of that name in web.config.</summary>
    public static string GetCon(string name)
    {
        return ConfigurationManager.ConnectionStrings[name].ConnectionString;
    }
}
