/*
 * Five message channels with implicit values 0 to 4; SMS is the default.
 */
using Salary.Models;
using System.Windows.Controls;

namespace Salary.Classes
{
    public enum MessageTypes
    {
        SMS,
        Whatsapp,
        Telegram,
        CopyToClipboard,
        TelegramBot
    }
}
