using System.IO;

namespace Salary.Classes.Letters.Mail
{
    /// <summary>
    /// A file sent with the letter's email.
    /// </summary>
    public class Attachmets
    {
        public Stream File { get; set; }

        /// <summary>
        /// The name the receiver sees.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The name the file is stored under with the letter's report.
        /// </summary>
        public string FileName { get; set; }

        public string Description { get; set; }
    }
}
