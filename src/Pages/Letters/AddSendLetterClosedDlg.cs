/*
 * Delegate type for a callback that receives a SentLetters instance and two boolean flags.
 */
using Salary.Models;

namespace Salary.Pages.Letters
{
    public delegate void AddSendLetterClosedDlg(SentLetters instance, bool resualt, bool showLetter);
}
