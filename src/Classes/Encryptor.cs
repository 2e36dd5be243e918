/*
 * Sends a string to the key service at the KeyUrl setting and returns the transformed text:
 * Encrypt posts mode enc and Decrypt posts mode dec, each with the input as the id field, through
 * WebJson.GetResponse. A result field other than success turns the service's text field into the
 * message of a thrown exception, so callers must catch to handle a rejection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Salary.Properties;

namespace Salary.Classes
{
    class Encryptor
    {
        public static async Task<string> Encrypt(string str)
        {
            Dictionary<string, string> post_ = new Dictionary<string, string>();
            post_.Add("mode", "enc");
            post_.Add("id", str);
            var result = await WebJson.GetResponse(Settings.Default.KeyUrl, post_);
            if (result.Value<string>("result") == "success")
                return result.Value<string>("text");
            else
                throw new System.Exception(result.Value<string>("text"));
        }
        public static async Task<string> Decrypt(string str)
        {
            Dictionary<string, string> post_ = new Dictionary<string, string>();
            post_.Add("mode", "dec");
            post_.Add("id", str);
            var result = await WebJson.GetResponse(Settings.Default.KeyUrl, post_);
            if (result.Value<string>("result") == "success")
                return result.Value<string>("text");
            else
                throw new System.Exception(result.Value<string>("text"));
        }
    }
}
