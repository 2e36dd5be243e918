/*
 * Sends SMS and one-time-password requests to the provider at the SMSUrl setting and turns every
 * outcome into an SMSResult instead of throwing. SendSMS posts a pattern code, recipient and
 * arguments taken from SMSArgs, while SendOTP posts only the recipient. In both, success needs
 * HTTP 200 plus a recId or code field, and a failure carries the provider's status text, the HTTP
 * code and reason, or the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Salary.Classes
{
    public static class SMS
    {
        /// <summary>
        /// The SMS provider's address, from the SMSUrl setting.
        /// </summary>
        private static string Url => Properties.Settings.Default.SMSUrl;

        public static async Task<SMSResult> SendSMS(SMSArgs args, string phone, string key)
        {
           
            try
            {
                // TextCode is 0 when no tMelliPayamak row matches, so a missing pattern fails here
                // before any network call.
                if (args.TextCode == 0)
                    return new SMSResult(false, "پترن پیامک یافت نشد");

                using (HttpClient client = new HttpClientWithParams { BaseAddress = new Uri(Url) })
                {
                    // The key is part of the request path, and the body carries the pattern code,
                    // recipient and arguments as JSON.
                    var result =
                        await client.PostAsJsonAsync($"api/send/shared/{key}",
                            new { text = args.TextCode, to = phone, args = args.Args });

                    try
                    {

                        // A body that is not JSON, or a field that cannot be read as the expected
                        // type, lands in the catch below, which reports the HTTP code and reason
                        // phrase instead.
                        var json = JObject.Parse(await result.Content.ReadAsStringAsync());
                        
                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                            // On 200 the presence of recId decides success; its value becomes
                            // SMSResult.Id, and a 200 reply without it is a failure carrying the
                            // status text.
                            if (json.ContainsKey("recId"))
                            {
                                return new SMSResult(true, json["status"].Value<string>(), json["recId"].Value<long>());
                            }

                            return new SMSResult(false, json["status"].Value<string>());
                        }

                        // For non-200 replies the provider's status text is preferred over the
                        // bare HTTP code.
                        if (json.ContainsKey("status"))
                            return new SMSResult(false, json["status"].Value<string>());
                        return new SMSResult(false,
                            $"Send sms error code :{result.StatusCode}{Environment.NewLine}{result.ReasonPhrase}");
                    }
                    catch
                    {
                        return new SMSResult(false,
                            $"Send sms error code :{result.StatusCode}{Environment.NewLine}{result.ReasonPhrase}");
                    }
                }
            }
            catch (Exception e)
            {
                // Failures from building the URI or posting, such as a malformed SMSUrl or a
                // network error, become a failed result whose message adds the inner exception's
                // message when there is one.
                var message = e.Message;
                if (e.InnerException != null)
                    message += Environment.NewLine + e.InnerException.Message;
                return new SMSResult(false, message);
            }
        }
        
        /// <returns>status else code</returns>
        public static async Task<SMSResult> SendOTP(string phone)
        {
            try
            {
                // Same flow as SendSMS, but the key comes from DatabaseOperator.SMSKey and a
                // successful reply must contain code, whose value is returned in Id.
                using (HttpClient client = new HttpClientWithParams { BaseAddress = new Uri(Url) })
                {
                    var result =
                        await client.PostAsJsonAsync($"api/send/otp/{DatabaseOperator.SMSKey}", new { to = phone });

                    try
                    {

                        var json = JObject.Parse(await result.Content.ReadAsStringAsync());
                        
                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                            if (json.ContainsKey("code"))
                            {
                                return new SMSResult(true, json["status"].Value<string>(), json["code"].Value<long>());
                            }

                            return new SMSResult(false, json["status"].Value<string>());
                        }

                        if (json.ContainsKey("status"))
                            return new SMSResult(false, json["status"].Value<string>());
                        return new SMSResult(false,
                            $"Send sms error code :{result.StatusCode}{Environment.NewLine}{result.ReasonPhrase}");
                    }
                    catch
                    {
                        return new SMSResult(false,
                            $"Send sms error code :{result.StatusCode}{Environment.NewLine}{result.ReasonPhrase}");
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
                if (e.InnerException != null)
                    message += Environment.NewLine + e.InnerException.Message;
                return new SMSResult(false, message);
            }
        }
        
        /// <summary>
        /// Returns the word characters after the last slash in a slash-word run, or empty for null,
        /// empty or no match; for a/b/XyZ1 the matches are /b and /XyZ1, giving XyZ1.
        /// </summary>
        public static string ExtractShortUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return string.Empty;
            var regex = new System.Text.RegularExpressions.Regex(@"\/(\w+)");
            var match = regex.Matches(url);
            if (match.Count == 0)
                return string.Empty;
            return match[(match.Count - 1)].Groups[1].Value;
        }
    }

    public class SMSArgs
    {
        public SMSArgs()
        {
        }
        public SMSArgs(MessageBodyIds bodyId, List<string> args)
        {
            MessageBodyId = bodyId;
            Args = args.ToArray();
        }

        public SMSArgs(MessageBodyIds bodyId, string[] args)
        {
            MessageBodyId = bodyId;
            Args = args;
        }

        public MessageBodyIds MessageBodyId { get; set; }
        public string[] Args { get; set; }
        /// <summary>
        /// Queried on each read: takes the first tMelliPayamak row of the current company whose
        /// Explain equals the enum name of MessageBodyId, and yields 0 when none matches.
        /// </summary>
        public int TextCode => User.UserDatabase.tMelliPayamak.Where(x =>
            x.CompanyId == User.CompanyId && x.Explain == MessageBodyId.ToString())
            .Select(x => x.TextCode).FirstOrDefault();
    }
}
