// Stand-in for the company's Telegram bot service, written from the project's caller
// (Salary.Classes.SendMessage). The bot service keeps the chats of customers who joined the bot;
// it can't be reached from here, so no customer has a chat and nothing is sent.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Salary.Classes
{
    public static class TelegramBot
    {
        public static Task<(bool Found, List<long> ChatIDs)> GetChats(int customerId, bool isLocalUser)
        {
            return Task.FromResult((false, new List<long>()));
        }

        public static Task SendMessage(List<long> chatIds, string text, bool isHtml)
        {
            throw new NotSupportedException("سرویس بات تلگرام در دسترس نیست");
        }

        public static Task SendImage(List<long> chatIds, string photoUrl, string caption, bool isHtml)
        {
            throw new NotSupportedException("سرویس بات تلگرام در دسترس نیست");
        }
    }
}
