/*
 * Delegate type for error handlers that receive one string and return nothing.
 */
namespace Salary.Classes
{
    public delegate void UploadError(string error);
}
