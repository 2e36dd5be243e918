using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Salary.Classes
{
    /// <summary>
    /// Client of the company's Telegram service (a signed-in Telegram account that sends to phone
    /// numbers) at the TelegramUrl setting. Every call posts JSON and reads a JSON reply whose
    /// result is "success"; any other reply throws with the service's text as the message (for
    /// example "not sign up" for a number without Telegram). A service that can't be reached
    /// throws "not connected" with the network error inside.
    /// </summary>
    public class Telegram
    {
        /// <summary>
        /// Whether the account is signed in; when it is not, a login code must be saved first.
        /// </summary>
        public async Task<bool> IsAuthorized()
        {
            var reply = await Post("isauthorized", new { });
            return reply.Value<bool>("authorized");
        }

        /// <summary>
        /// Completes the sign-in with the code Telegram sent to the account.
        /// </summary>
        public Task SaveCode(string code)
        {
            return Post("savecode", new { code });
        }

        /// <summary>
        /// Sends the text, and the photo with its caption when PhotoURL is given, to the phone
        /// number; the names are used when the number is added as a contact.
        /// </summary>
        public Task SendMessage(string phoneNumber, TelegramArgs args)
        {
            return Post("send", new
            {
                phone = phoneNumber,
                firstName = args.FirstName,
                lastName = args.LastName,
                text = args.Text,
                photoUrl = args.PhotoURL,
                photoCaption = args.PhotoCaption
            });
        }

        private static async Task<JObject> Post(string action, object value)
        {
            using (var client = new HttpClientWithParams())
            {
                HttpResponseMessage response;
                try
                {
                    response = await client.PostAsJsonAsync(Properties.Settings.Default.TelegramUrl + "/" + action, value);
                }
                catch (HttpRequestException e)
                {
                    throw new Exception("not connected", e);
                }

                using (response)
                {
                    var reply = JObject.Parse(await response.Content.ReadAsStringAsync());
                    if (reply.Value<string>("result") != "success")
                        throw new Exception(reply.Value<string>("text"));
                    return reply;
                }
            }
        }
    }
}
