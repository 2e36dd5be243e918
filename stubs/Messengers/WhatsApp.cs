// Stand-in for the WhatsApp sending service, written from the project's caller
// (Salary.Classes.SendMessage). The service can't be reached from here, so every send reports
// failure with a message the caller shows.
using System.Threading.Tasks;

namespace Salary.Classes
{
    public static class WhatsApp
    {
        public static Task<(bool, string)> Send(string text, string phoneNumber)
        {
            return Task.FromResult((false, "سرویس واتس‌اپ در دسترس نیست"));
        }
    }
}
