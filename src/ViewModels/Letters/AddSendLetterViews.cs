/*
 * Three view selections with implicit values: All is 0, Attachments is 1 and Tags is 2.
 */
namespace Salary.ViewModels.Letters
{
    public enum AddSendLetterViews
    {
        All,
        Attachments,
        Tags
    }
}
