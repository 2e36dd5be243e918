/*
 * Carries the outcome of Email.Send: Success, and Message, which is empty on success or the
 * exception's text on failure.
 */
namespace Salary.Classes.Letters.Mail
{
    public class EmailResult
    {
        public EmailResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; }
        public string Message { get; }
    }
}
