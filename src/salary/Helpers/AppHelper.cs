using System.Web;

public static class AppHelper
{
    /// <summary>The site's virtual root, ending in "/" (for example "/" or "/salary/").</summary>
    public static string GetAppPath()
    {
        string path = HttpRuntime.AppDomainAppVirtualPath ?? "/";
        return path.EndsWith("/") ? path : path + "/";
    }
}
