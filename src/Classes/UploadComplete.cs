/*
 * Delegate type for handlers that take one error string and return nothing.
 */
namespace Salary.Classes
{
    public delegate void UploadComplete(string error);
}
