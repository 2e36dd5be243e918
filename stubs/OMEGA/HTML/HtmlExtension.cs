// Stand-in for the OMEGA library: OMEGA.HTML.HtmlExtension, written from the project's callers.
// The project only creates an instance (LetterExplains.xaml.cs) and calls nothing on it, so the
// class has no members.
namespace OMEGA.HTML
{
    public class HtmlExtension
    {
    }
}
