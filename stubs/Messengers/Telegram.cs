// Stand-in for the Telegram client (a signed-in Telegram account that sends to phone numbers),
// written from the project's caller (Salary.Classes.SendMessage). The Telegram servers can't be
// reached from here, so every call fails with "not connected", which the caller reports to the
// user as a connection error.
using System;
using System.Threading.Tasks;

namespace Salary.Classes
{
    public class Telegram
    {
        private const string NotConnected = "not connected";

        public Task<bool> IsAuthorized()
        {
            throw new InvalidOperationException(NotConnected);
        }

        public Task SaveCode(string code)
        {
            throw new InvalidOperationException(NotConnected);
        }

        public Task SendMessage(string phoneNumber, TelegramArgs args)
        {
            throw new InvalidOperationException(NotConnected);
        }
    }
}
