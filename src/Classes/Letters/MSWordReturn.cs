/*
 * Carries an ExitCode together with a message text as the result of an operation, and OK() gives
 * Success with an empty message.
 */
using System;

namespace Salary.Classes.Letters
{
    public class MSWordReturn
    {
        public static MSWordReturn OK()
        {
            return new MSWordReturn(ExitCode.Success, string.Empty);
        }

        public MSWordReturn(ExitCode code, string message)
        {
            Code = code;
            Message = message;
        }

        /// <summary>
        /// Builds the message from the exception's text, adding its inner exception's text on a new
        /// line; deeper inner exceptions are not included.
        /// </summary>
        public MSWordReturn(ExitCode code, Exception ex)
        {
            Code = code;
            Message = ex.Message;
            if(ex.InnerException != null)
                Message += Environment.NewLine + ex.InnerException.Message;
        }

        public ExitCode Code { get; set; }
        public string Message { get; set; }
    }
}
