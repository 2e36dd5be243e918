namespace Salary.Classes
{
    /// <summary>
    /// What a Telegram send carries besides the text: the customer's names for the contact, and an
    /// optional photo (the invoice image) with its caption.
    /// </summary>
    public class TelegramArgs
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Text { get; set; }
        public string PhotoURL { get; set; }
        public string PhotoCaption { get; set; }
    }
}
