/*
 * Four label kinds with implicit values 0 to 3; Address is the default.
 */
using FirstFloor.ModernUI.Presentation;

namespace Salary.Pages.Database
{
    public enum LabelTypes
    {
        Address,
        Serials,
        Ink,
        InkCat
    }
}
