namespace Salary.Classes.Letters.Mail
{
    /// <summary>
    /// What the letter's email shows: subject, receiver, text (HTML), signer, the letterhead's
    /// header and footer images (URLs) and the attached files.
    /// </summary>
    public class Arguments
    {
        public string EmailSubject { get; set; }
        public string LetterSubject { get; set; }
        public string RecieverName { get; set; }
        public string RecieverTitle { get; set; }
        public string Text { get; set; }
        public string SignerName { get; set; }
        public string SignerPostion { get; set; }
        public string HeaderImageUrl { get; set; }
        public string FooterImageUrl { get; set; }
        public Attachmets[] Attachmets { get; set; }
    }
}
