/*
 * Five remittance kinds with implicit values 0 to 4; Resalat is the default.
 */
namespace Salary.ViewModels.Database
{
    public enum RemittanceTypeEnum
    {
        Resalat,
        Sahab,
        Paya,
        Satna,
        Pol
    }

}
