/*
 * Plain result holders: SMSResult for SMS sends and TelegramResult for messenger sends, both
 * reading as failed until set otherwise.
 */
namespace Salary.Classes
{
    public class SMSResult
    {
        public SMSResult()
        {
            
        }
        public SMSResult(bool success, string message, long? id = null)
        {
            this.Success = success;
            this.Message = message;
            // Id stays 0 when no id is given.
            if (id != null)
                Id = id.Value;
        }
        public bool Success { get; set; }
        public long Id { get; set; }
        public string Message { get; set; }
    }

    public class TelegramResult
    {
        public bool IsOK { get; set; } = false;

        public string Error { get; set; }
    }
}
