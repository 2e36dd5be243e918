/*
 * Three component kinds with implicit values: Case is 0, Pump is 1 and Head is 2.
 */
namespace Salary.ViewModels.SerialEncoder
{
    public enum ComponentTypes
    {
        Case,
        Pump,
        Head,
    }
}
