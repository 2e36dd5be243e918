using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Salary.Classes
{
    public static class WebJson
    {
        /// <summary>
        /// Posts the values as a form and reads the reply as a JSON object.
        /// </summary>
        public static async Task<JObject> GetResponse(string url, Dictionary<string, string> values)
        {
            using (var client = new HttpClientWithParams())
            using (var response = await client.PostAsync(url, new FormUrlEncodedContent(values)))
            {
                return JObject.Parse(await response.Content.ReadAsStringAsync());
            }
        }
    }
}
