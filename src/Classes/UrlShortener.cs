using Salary.Properties;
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
        /// Stand-in for the link-shortening service, which is not available here: the full link
        /// is handed back and works the same.
        /// </summary>
        public static Task<string> ShortenIt(string url)
        {
            return Task.FromResult(url);
        }
    }
}
