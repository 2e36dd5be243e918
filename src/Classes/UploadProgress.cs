/*
 * Delegate type for handlers that receive a single integer percent value.
 */
namespace Salary.Classes
{
    public delegate void UploadProgress(int percent);
}
