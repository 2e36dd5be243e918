/*
 * Two signing options with implicit values: SMS is 0 and GoogleAuthenticator is 1.
 */
namespace Salary.Pages.Letters
{
    public enum SignTypes
    {
        SMS,
        GoogleAuthenticator
    }
}
