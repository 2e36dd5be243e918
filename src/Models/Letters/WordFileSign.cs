using System.Windows;

namespace Salary.Models.Letters
{
    /// <summary>
    /// An additional signature of the letter.
    /// </summary>
    public class WordFileSign
    {
        public byte[] SVG { get; set; }
        public Size Size { get; set; }
    }
}
