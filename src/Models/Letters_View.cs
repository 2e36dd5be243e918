/*
 * Flat row for listing letters: each row holds the letter's own fields next to the display titles
 * of its group, recipient, signer and confidentiality level, so a list can be filled without
 * loading related entities.
 */
namespace Salary.Models
{
    using System;
    
    public class Letters_View
    {
        public int LetterId { get; set; }
        public int GroupId { get; set; }
        public int StampId { get; set; }
        public int RecepiantId { get; set; }
        public int SignerId { get; set; }
        public string GroupTitle { get; set; }
        public string RecepiantTitle { get; set; }
        public string LetterNo { get; set; }
        public System.DateTime LetterDate { get; set; }
        public string LetterAttachment { get; set; }
        public string SignerTitle { get; set; }
        public string Subject { get; set; }
        public string Explain { get; set; }
        public int ShownId { get; set; }
        public int Company { get; set; }
        public bool IsSigned { get; set; }
        public int Attachments { get; set; }
        public bool AllowPrintOnSarbarg { get; set; }
        /// <summary>
        /// Unlike the other flags this one is nullable, so a row may carry no value for it at all.
        /// </summary>
        public Nullable<bool> HasCopy { get; set; }
        /// <summary>
        /// The four file names cover each combination of with or without Sarbarg and with or
        /// without copy.
        /// </summary>
        public string FileName { get; set; }
        public string FileNameWithSarbarg { get; set; }
        public string FileNameWithCopy { get; set; }
        public string FileNameWithSarbargAndCopy { get; set; }
        public string Tags { get; set; }
        public int fkCofidentailityLevelId { get; set; }
        public string CofidentailityLevel { get; set; }
    }
}
