/*
 * Four message states with implicit values 0 to 3; Success, at 0, is the default.
 */
namespace Salary.ViewModels.Database
{
    public enum MessageStatus
    {
        Success,
        InProgress,
        Faild,
        InList
    }
}
