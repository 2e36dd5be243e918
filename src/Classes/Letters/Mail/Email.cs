using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Salary.Classes.Letters.Mail
{
    /// <summary>
    /// Sends a letter by email from the company's mailbox (tCompany's SMTP user, password and
    /// sender) through the SMTP server of the settings SMTPServer and SMTPPort.
    /// </summary>
    public static class Email
    {
        public static async Task<EmailResult> Send(string[] to, Arguments arguments)
        {
            try
            {
                var company = User.CurrentCompany;
                var message = MakeMessage(to, arguments, company);
                using (var client = new SmtpClient())
                {
                    await client.ConnectAsync(Properties.Settings.Default.SMTPServer, Properties.Settings.Default.SMTPPort, SecureSocketOptions.Auto);
                    if (!string.IsNullOrEmpty(company.SMTP_User))
                    {
                        await client.AuthenticateAsync(company.SMTP_User, company.SMTP_Pass);
                    }
                    await client.SendAsync(message);
                    await client.DisconnectAsync(true);
                }
                return new EmailResult(true, string.Empty);
            }
            catch (Exception ex)
            {
                return new EmailResult(false, ex.Message);
            }
        }

        /// <summary>
        /// The letter's email: a right-to-left HTML page with the header image, the receiver, the
        /// subject, the text, the signer and the footer image, and the attachments under their
        /// Name. Each attachment is read from its start and left there, ready to be stored.
        /// </summary>
        public static MimeMessage MakeMessage(string[] to, Arguments arguments, tCompany company)
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress(company.EmailFromName, company.EmailFromAddress));
            message.To.AddRange(to.Select(MailboxAddress.Parse));
            message.Subject = arguments.EmailSubject;

            var builder = new BodyBuilder { HtmlBody = MakeHtml(arguments) };
            foreach (var attachment in arguments.Attachmets ?? new Attachmets[0])
            {
                attachment.File.Seek(0, SeekOrigin.Begin);
                builder.Attachments.Add(attachment.Name, attachment.File);
                attachment.File.Seek(0, SeekOrigin.Begin);
            }
            message.Body = builder.ToMessageBody();
            return message;
        }

        private static string MakeHtml(Arguments arguments)
        {
            string encode(string text) => (text ?? string.Empty).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
            // The text is HTML; of a whole page only its body is taken.
            var text = arguments.Text ?? string.Empty;
            var body = Regex.Match(text, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (body.Success)
                text = body.Groups[1].Value;

            var html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"></head><body dir=\"rtl\" style=\"font-family:Tahoma;\">");
            html.Append($"<div><img src=\"{encode(arguments.HeaderImageUrl)}\" style=\"width:100%;\"></div>");
            html.Append($"<p>{encode(arguments.RecieverName)}<br>{encode(arguments.RecieverTitle)}</p>");
            html.Append($"<p><b>موضوع: {encode(arguments.LetterSubject)}</b></p>");
            html.Append($"<div>{text}</div>");
            html.Append($"<p style=\"text-align:left;\">{encode(arguments.SignerName)}<br>{encode(arguments.SignerPostion)}</p>");
            html.Append($"<div><img src=\"{encode(arguments.FooterImageUrl)}\" style=\"width:100%;\"></div>");
            html.Append("</body></html>");
            return html.ToString();
        }
    }
}
