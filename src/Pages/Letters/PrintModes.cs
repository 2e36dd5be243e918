/*
 * Five print modes with implicit values 0 to 4; WithoutPrint, at 0, is the default.
 */
using FirstFloor.ModernUI.Presentation;

namespace Salary.Pages.Letters
{
    public enum PrintModes
    {
        WithoutPrint,
        PrintWithoutStamp,
        PrintWithoutStampFaNumbers,
        PrintWithStamp,
        PrintWithStampFaNumbers
    }
}
