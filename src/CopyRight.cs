/*
 * Static Check hook that the salary master page calls with its page.
 */
using System.Web.UI;

public class CopyRight
{

    public static void Check(Page page)
    {
    }
}
