// Part of the stand-in for the Telegram client: the message a Telegram send carries, written from
// the project's callers (SendMessage, HomeViewModel).
namespace Salary.Classes
{
    public class TelegramArgs
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Text { get; set; }
        public string PhotoURL { get; set; }
        public string PhotoCaption { get; set; }
    }
}
