using Salary.Properties;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Salary.Classes
{
    public static class UrlShortener
    {
        /// <summary>
        /// The link of the transfer's receipt page, with the id encrypted as on that page.
        /// </summary>
        public static async Task<string> ShortenTransferLink(int id)
        {
            return await ShortenIt(Settings.Default.BarnamehShowLink + "/" + await Encryptor.Encrypt(id.ToString()));
        }

        /// <summary>
        /// The short and the full link of an uploaded invoice's page; code is the invoice code
        /// encrypted as on that page.
        /// </summary>
        public static async Task<(string, string)> ShortenFactor(string code)
        {
            var url = Settings.Default.FactorShowLink + "/" + code;
            return (await ShortenIt(url), url);
        }

        /// <summary>
        /// The link of the payment page, filled in with the payer, the amount and whether the
        /// official (formal) account receives it.
        /// </summary>
        public static async Task<string> ShortenPaymentLink(string name, string company, string mobile, long amount,
            string email, int customerId, string description, bool isFormal)
        {
            var query = string.Join("&", new[]
            {
                "name=" + Uri.EscapeDataString(name ?? string.Empty),
                "company=" + Uri.EscapeDataString(company ?? string.Empty),
                "mobile=" + Uri.EscapeDataString(mobile ?? string.Empty),
                "amount=" + amount,
                "email=" + Uri.EscapeDataString(email ?? string.Empty),
                "customer=" + customerId,
                "description=" + Uri.EscapeDataString(description ?? string.Empty),
                "formal=" + (isFormal ? "1" : "0")
            });
            return await ShortenIt(Settings.Default.PaymentLink + "?" + query);
        }

        /// <summary>
        /// Client of the link-shortening service at the ShortenerUrl setting: posts the full link
        /// as JSON and hands back the short link that the service answers. A refused request or
        /// an unreachable service throws.
        /// </summary>
        public static async Task<string> ShortenIt(string url)
        {
            using (var client = new HttpClientWithParams())
            using (var response = await client.PostAsJsonAsync(Settings.Default.ShortenerUrl, new { url }))
            {
                response.EnsureSuccessStatusCode();
                return (await response.Content.ReadAsStringAsync()).Trim();
            }
        }
    }
}
