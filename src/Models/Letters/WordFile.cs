using System;
using System.Collections.Generic;
using System.Windows;

namespace Salary.Models.Letters
{
    /// <summary>
    /// The letter's fields that are written into its Word document.
    /// </summary>
    public class WordFile
    {
        public int letterId { get; set; }
        public DateTime Date { get; set; }
        public string Attachment { get; set; }
        public string Subject { get; set; }
        public string RecepiantName { get; set; }
        public string RecepiantTitle { get; set; }
        public string SingerName { get; set; }
        public string SignerTitle { get; set; }
        /// <summary>
        /// Base64 PNG images of the signature and the stamp.
        /// </summary>
        public string Sign { get; set; }
        public string Stamp { get; set; }
        public byte[] SignSVG { get; set; }
        public byte[] StampSVG { get; set; }
        public Size? SignSize { get; set; }
        public Size? StampSize { get; set; }
        public List<WordFileSign> OtherSigns { get; } = new List<WordFileSign>();
    }
}
