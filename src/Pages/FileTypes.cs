/*
 * Two output formats with implicit values: PDF is 0 and JPG is 1.
 */
namespace Salary.Pages
{
    public enum FileTypes
    {
        PDF,
        JPG
    }
}
