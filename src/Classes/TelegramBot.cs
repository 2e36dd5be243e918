using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Salary.Classes
{
    /// <summary>
    /// Client of the company's Telegram bot service at the TelegramBotUrl setting. The service
    /// keeps the chats of the customers (or, for local users, the staff) who joined the bot and
    /// sends to them; each call posts JSON, and a reply other than 2xx throws.
    /// </summary>
    public static class TelegramBot
    {
        /// <summary>
        /// The chats registered for the customer; Found is false when there is none.
        /// </summary>
        public static async Task<(bool Found, List<long> ChatIDs)> GetChats(int customerId, bool isLocalUser)
        {
            var reply = await Post("chats", new { customerId, isLocalUser });
            var chatIds = reply["chatIds"]?.Values<long>().ToList() ?? new List<long>();
            return (chatIds.Count > 0, chatIds);
        }

        /// <summary>
        /// isHtml sends the text in Telegram's HTML mode (links as &lt;a href&gt;).
        /// </summary>
        public static Task SendMessage(List<long> chatIds, string text, bool isHtml)
        {
            return Post("message", new { chatIds, text, isHtml });
        }

        public static Task SendImage(List<long> chatIds, string photoUrl, string caption, bool isHtml)
        {
            return Post("photo", new { chatIds, photoUrl, caption, isHtml });
        }

        private static async Task<JObject> Post(string action, object value)
        {
            using (var client = new HttpClientWithParams())
            using (var response = await client.PostAsJsonAsync(Properties.Settings.Default.TelegramBotUrl + "/" + action, value))
            {
                response.EnsureSuccessStatusCode();
                var body = await response.Content.ReadAsStringAsync();
                return string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            }
        }
    }
}
