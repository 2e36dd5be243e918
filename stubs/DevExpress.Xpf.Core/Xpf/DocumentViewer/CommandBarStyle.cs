// Stand-in for DevExpress WPF: CommandBarStyle, written from the project's callers; the kind of
// command bar a viewer or editor shows. The code uses only Ribbon.
namespace DevExpress.Xpf.DocumentViewer
{
    public enum CommandBarStyle
    {
        Ribbon
    }
}
