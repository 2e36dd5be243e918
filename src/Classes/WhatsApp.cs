using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Salary.Classes
{
    /// <summary>
    /// Client of the company's WhatsApp sending service at the WhatsAppUrl setting.
    /// </summary>
    public static class WhatsApp
    {
        /// <summary>
        /// Posts the text and phone number as JSON. The reply's result "success" means sent; the
        /// second value is the service's text either way, or the error when the service can't be
        /// reached or its reply is not JSON.
        /// </summary>
        public static async Task<(bool, string)> Send(string text, string phoneNumber)
        {
            try
            {
                using (var client = new HttpClientWithParams())
                using (var response = await client.PostAsJsonAsync(Properties.Settings.Default.WhatsAppUrl + "/send", new { phone = phoneNumber, text }))
                {
                    var reply = JObject.Parse(await response.Content.ReadAsStringAsync());
                    return (reply.Value<string>("result") == "success", reply.Value<string>("text"));
                }
            }
            catch (Exception e)
            {
                return (false, e.InnerException == null ? e.Message : e.Message + Environment.NewLine + e.InnerException.Message);
            }
        }
    }
}
