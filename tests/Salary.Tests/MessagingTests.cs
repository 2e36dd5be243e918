/*
 * Tests the program's messaging classes (SMS, UrlShortener, SendMessage, WhatsApp and Telegram)
 * against a local HTTP listener. The constructor points every service URL setting at that listener
 * and sets the SMS key. It also signs in company 2 and installs a database object whose
 * tMelliPayamak rows supply the pattern codes. Each test sets a reply per path on the Server,
 * calls the program, and checks the recorded requests, each a path and a JSON body, in arrival
 * order. The constructor runs before every test, so a setting switched to a closed address does
 * not carry into the next test.
 */
extern alias program;

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Salary.Tests
{
    using BodyIds = program::Salary.Classes.MessageBodyIds;
    using Company = program::Salary.tCompany;
    using Database = program::Salary.DatabaseEntities;
    using Operator = program::Salary.Classes.DatabaseOperator;
    using Pattern = program::Salary.tMelliPayamak;
    using ProgramUser = program::Salary.Classes.User;
    using SendMessage = program::Salary.Classes.SendMessage;
    using SMS = program::Salary.Classes.SMS;
    using SMSArgs = program::Salary.Classes.SMSArgs;
    using TelegramArgs = program::Salary.Classes.TelegramArgs;
    using Types = program::Salary.Classes.MessageTypes;
    using UrlShortener = program::Salary.Classes.UrlShortener;

    /// <summary>
    /// The messages the program sends: the SMS provider's requests (pattern code, arguments, OTP),
    /// and what SendMessage posts on each channel. A local HTTP listener stands in for the SMS
    /// provider, the Telegram service, the bot service and the WhatsApp service; the program's
    /// settings are pointed at it.
    /// </summary>
    public class MessagingTests : IDisposable
    {
        /// <summary>
        /// The key becomes part of the SMS paths, as in "/api/send/shared/KEY" and
        /// "/api/send/otp/KEY".
        /// </summary>
        private const string Key = "KEY";
        private readonly Server server = new Server();

        public MessagingTests()
        {
            // All seven services share one base address, so requests are told apart only by path.
            foreach (var name in new[] { "SMSUrl", "TelegramUrl", "TelegramBotUrl", "WhatsAppUrl", "FactorShowLink", "PaymentLink", "ShortenerUrl" })
                Setting(name, server.Url);
            Operator.SMSKey = Key;
            // The pattern codes: the current company's rows only, matched by MessageBodyIds name.
            ProgramUser.CurrentCompany = new Company { Id = 2 };
            // Made without its constructor, which Mono cannot run (see SalaryRulesTests).
            var db = (Database)FormatterServices.GetUninitializedObject(typeof(Database));
            // Company 3 also has a Remittance row, with code 900, so a lookup that ignored the
            // company would send 900 instead of 321; the PaySalary row matches no body used here.
            db.tMelliPayamak = new Rows<Pattern>(
                new Pattern { CompanyId = 3, Explain = "Remittance", TextCode = 900 },
                new Pattern { CompanyId = 2, Explain = "PaySalary", TextCode = 111 },
                new Pattern { CompanyId = 2, Explain = "Remittance", TextCode = 321 });
            ProgramUser.UserDatabase = db;
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Writes the setting in memory through the ApplicationSettingsBase indexer; nothing calls
        /// Save.
        /// </summary>
        private static void Setting(string name, string value)
        {
            var type = typeof(SMS).Assembly.GetType("Salary.Properties.Settings");
            var settings = (ApplicationSettingsBase)type.GetProperty("Default").GetValue(null);
            settings[name] = value;
        }

        /// <summary>
        /// Two pattern arguments, which the provider must receive in this order.
        /// </summary>
        private static SMSArgs Remittance() => new SMSArgs(BodyIds.Remittance, new List<string> { "شرکت", "۱۰۰" });

        [Fact]
        public async Task SendSMS_posts_the_company_pattern_and_its_arguments()
        {
            server.Reply("/api/send/shared/" + Key, 200, "{\"recId\":77,\"status\":\"ارسال شد\"}");

            var result = await SMS.SendSMS(Remittance(), "09120000000", Key);

            // recId 77 becomes Id, and the provider's status text becomes Message.
            Assert.Equal((true, 77L, "ارسال شد"), (result.Success, result.Id, result.Message));
            var request = server.Requests.Single();
            Assert.Equal("/api/send/shared/" + Key, request.Path);
            // 321 is company 2's Remittance code, not company 3's 900.
            Assert.Equal(321, (int)request.Body["text"]);
            Assert.Equal("09120000000", (string)request.Body["to"]);
            Assert.Equal(new[] { "شرکت", "۱۰۰" }, request.Body["args"].Values<string>());
        }

        [Fact]
        public async Task SendSMS_turns_every_refusal_into_a_failed_result()
        {
            var path = "/api/send/shared/" + Key;

            // No pattern of the company for the body: nothing is sent.
            var noPattern = await SMS.SendSMS(new SMSArgs(BodyIds.Invoice_Dept, new string[0]), "0912", Key);
            Assert.Equal((false, "پترن پیامک یافت نشد"), (noPattern.Success, noPattern.Message));
            Assert.Empty(server.Requests);

            server.Reply(path, 200, "{\"status\":\"اعتبار کافی نیست\"}");
            // A 200 reply without recId still counts as a failure, with Id 0 and the provider's
            // status as the message.
            var noRecId = await SMS.SendSMS(Remittance(), "0912", Key);
            Assert.Equal((false, 0L, "اعتبار کافی نیست"), (noRecId.Success, noRecId.Id, noRecId.Message));

            server.Reply(path, 400, "{\"status\":\"شماره نادرست است\"}");
            // On a 400 reply the status field of the JSON body is still used as the message.
            Assert.Equal("شماره نادرست است", (await SMS.SendSMS(Remittance(), "0912", Key)).Message);

            server.Reply(path, 500, "<html>down</html>");
            // A body that is not JSON gives a message that starts with the HTTP status name and a
            // line break.
            var notJson = await SMS.SendSMS(Remittance(), "0912", Key);
            Assert.False(notJson.Success);
            Assert.StartsWith("Send sms error code :InternalServerError" + Environment.NewLine, notJson.Message);

            Setting("SMSUrl", Server.Closed());
            // Nothing listens at this address, and the failure still comes back as a result, not
            // an exception.
            var unreachable = await SMS.SendSMS(Remittance(), "0912", Key);
            Assert.False(unreachable.Success);
            Assert.Contains(Environment.NewLine, unreachable.Message);
        }

        [Fact]
        public async Task SendOTP_returns_the_code_the_provider_sent()
        {
            // The provider's code field becomes Id.
            server.Reply("/api/send/otp/" + Key, 200, "{\"code\":48213,\"status\":\"ok\"}");

            var result = await SMS.SendOTP("09120000000");

            Assert.Equal((true, 48213L), (result.Success, result.Id));
            Assert.Equal("09120000000", (string)server.Requests.Single().Body["to"]);

            server.Reply("/api/send/otp/" + Key, 200, "{\"status\":\"خطا\"}");
            // A reply without code is a failure carrying the status text.
            var refused = await SMS.SendOTP("0912");
            Assert.Equal((false, "خطا"), (refused.Success, refused.Message));
        }

        [Theory]
        [InlineData("https://l.example/AbC12", "AbC12")]
        [InlineData("http://localhost/payment?name=a%2Fb", "payment")]
        [InlineData("a/b-c", "b")]
        [InlineData("no link", "")]
        [InlineData(null, "")]
        public void ExtractShortUrl_takes_the_last_word_after_a_slash(string url, string code)
        {
            Assert.Equal(code, SMS.ExtractShortUrl(url));
        }

        [Fact]
        public async Task Links_are_shortened_by_the_service()
        {
            // The reply is set on "/" because the shortener is posted at the base address itself.
            server.Reply("/", 200, "https://l.example/AbC12");

            // ShortenFactor returns the short link and the long link it shortened, which is the
            // base address plus "/" plus the code.
            Assert.Equal(("https://l.example/AbC12", server.Url + "/X+1="), await UrlShortener.ShortenFactor("X+1="));
            var link = await UrlShortener.ShortenPaymentLink("علی", "A&B", "0912", 2_000_000, null, 5, string.Empty, true);

            Assert.Equal("AbC12", SMS.ExtractShortUrl(link));
            // The payment link's query percent-encodes the name as UTF-8 and the "&" in the
            // company as %26; the empty values stay as empty parameters, and true is sent as
            // formal=1.
            Assert.Equal(new[] { server.Url + "/X+1=", server.Url + "?name=%D8%B9%D9%84%DB%8C&company=A%26B&mobile=0912&amount=2000000&email=&customer=5&description=&formal=1" },
                server.Requests.Select(x => (string)x.Body["url"]));

            server.Reply("/", 503, "");
            // A 503 reply is not caught: HttpRequestException reaches the caller.
            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => UrlShortener.ShortenFactor("X"));
        }

        [Fact]
        public void GetMessageType_knows_only_the_upper_case_codes()
        {
            Assert.Equal(new[] { Types.SMS, Types.Whatsapp, Types.Telegram, Types.CopyToClipboard },
                new[] { "SMS", "WHATSAPP", "TELEGRAM", "COPY" }.Select(SendMessage.GetMessageType).ToArray());
            // Codes match only in upper case; "sms" throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => SendMessage.GetMessageType("sms"));
        }

        [Fact]
        public async Task Send_by_WhatsApp_posts_the_text_and_returns_the_service_reply()
        {
            server.Reply("/send", 200, "{\"result\":\"success\",\"text\":\"پیام ارسال شد\"}");

            // The phone is sent as the long's digits, with no leading zero, and the SMS half of
            // the result reports no success because no SMS was sent.
            var (sms, whatsApp) = await SendMessage.Send(5, Types.Whatsapp, 9120000000, Remittance(), "متن پیام");

            Assert.Equal((true, "پیام ارسال شد"), (whatsApp.IsOK, whatsApp.Error));
            Assert.False(sms.Success);
            var body = server.Requests.Single().Body;
            Assert.Equal(("9120000000", "متن پیام"), ((string)body["phone"], (string)body["text"]));

            server.Reply("/send", 200, "{\"result\":\"error\",\"text\":\"شماره در واتساپ نیست\"}");
            // WhatsApp.Send returns the service's result as a bool together with its text.
            Assert.Equal((false, "شماره در واتساپ نیست"), await program::Salary.Classes.WhatsApp.Send("x", "1"));
            Setting("WhatsAppUrl", Server.Closed());
            // An unreachable service gives false rather than throwing.
            Assert.False((await program::Salary.Classes.WhatsApp.Send("x", "1")).Item1);
        }

        [Fact]
        public async Task Send_by_SMS_then_gives_the_text_and_photo_to_the_customer_bot_chats()
        {
            server.Reply("/api/send/shared/" + Key, 200, "{\"recId\":1,\"status\":\"ok\"}");
            server.Reply("/chats", 200, "{\"chatIds\":[11,12]}");
            var photo = new TelegramArgs { PhotoURL = "http://localhost/factor/E", PhotoCaption = "پرداخت" };

            // After the SMS succeeds, the bot's chats for customer 5 are fetched, and the text and
            // then the photo are posted to every chat id. /message and /photo get the default "{}"
            // reply, and with it bot.IsOK is false.
            var (sms, bot) = await SendMessage.Send(5, Types.SMS, 9120000000, Remittance(), "<b>متن</b>", photo, true, true);

            Assert.True(sms.Success);
            Assert.False(bot.IsOK);
            Assert.Equal(new[] { "/api/send/shared/" + Key, "/chats", "/message", "/photo" }, server.Requests.Select(x => x.Path));
            Assert.Equal((5, true), ((int)server.Requests[1].Body["customerId"], (bool)server.Requests[1].Body["isLocalUser"]));
            var message = server.Requests[2].Body;
            Assert.Equal(new[] { 11L, 12L }, message["chatIds"].Values<long>());
            Assert.Equal(("<b>متن</b>", true), ((string)message["text"], (bool)message["isHtml"]));
            var image = server.Requests[3].Body;
            Assert.Equal(("http://localhost/factor/E", "پرداخت"), ((string)image["photoUrl"], (string)image["caption"]));
        }

        [Fact]
        public async Task Send_by_SMS_asks_the_bot_only_after_a_sent_SMS_with_a_text()
        {
            server.Reply("/chats", 200, "{\"chatIds\":[]}");
            server.Reply("/api/send/shared/" + Key, 200, "{\"recId\":1,\"status\":\"ok\"}");

            await SendMessage.Send(5, Types.SMS, 9120000000, Remittance(), null);
            await SendMessage.Send(5, Types.SMS, 9120000000, Remittance(), "متن");
            // The send with null text never asks for chats, so only the second send adds "/chats".
            Assert.Equal(new[] { "/api/send/shared/" + Key, "/api/send/shared/" + Key, "/chats" }, server.Requests.Select(x => x.Path));

            server.Reply("/api/send/shared/" + Key, 200, "{\"status\":\"خطا\"}");
            await SendMessage.Send(5, Types.SMS, 9120000000, Remittance(), "متن");
            // An SMS without recId fails, so only its own request is added: three earlier requests
            // plus one.
            Assert.Equal(4, server.Requests.Count);
        }

        [Fact]
        public async Task Send_by_the_bot_needs_a_registered_chat()
        {
            server.Reply("/chats", 200, "{\"chatIds\":[]}");

            var (_, missing) = await SendMessage.Send(5, Types.TelegramBot, 0, null, "متن");
            // With no chat ids the bot channel returns UserNotSignedToBot and posts no message.
            Assert.Equal((false, SendMessage.UserNotSignedToBot), (missing.IsOK, missing.Error));

            server.Reply("/chats", 200, "{\"chatIds\":[11]}");
            var (_, sent) = await SendMessage.Send(5, Types.TelegramBot, 0, null, "متن");
            Assert.True(sent.IsOK);
            Assert.Equal("/message", server.Requests.Last().Path);
        }

        /// <summary>
        /// SendMessage's Telegram channel runs in a task that may open the code dialog (WPF, which
        /// Mono lacks), so the client it calls is tested on its own: what it posts and the errors
        /// the channel turns into messages ("not connected", "not sign up", flood waits).
        /// </summary>
        [Fact]
        public async Task Telegram_client_posts_the_text_with_the_contact_and_photo()
        {
            server.Reply("/isauthorized", 200, "{\"result\":\"success\",\"authorized\":true}");
            server.Reply("/send", 200, "{\"result\":\"success\"}");
            var api = new program::Salary.Classes.Telegram();
            var args = new TelegramArgs { FirstName = "12", LastName = "شرکت", Text = "متن", PhotoURL = "http://localhost/factor/E", PhotoCaption = "پرداخت" };

            Assert.True(await api.IsAuthorized());
            await api.SendMessage("9120000000", args);

            var body = server.Requests.Last().Body;
            Assert.Equal(("9120000000", "12", "شرکت", "متن", "http://localhost/factor/E", "پرداخت"),
                ((string)body["phone"], (string)body["firstName"], (string)body["lastName"], (string)body["text"], (string)body["photoUrl"], (string)body["photoCaption"]));
        }

        [Fact]
        public async Task Telegram_client_throws_the_service_error_or_not_connected()
        {
            var api = new program::Salary.Classes.Telegram();
            server.Reply("/send", 200, "{\"result\":\"error\",\"text\":\"not sign up\"}");
            // A reply with result "error" is thrown as an Exception whose message is the service's
            // text.
            Assert.Equal("not sign up", (await Assert.ThrowsAsync<Exception>(() => api.SendMessage("1", new TelegramArgs()))).Message);

            server.Reply("/savecode", 200, "{\"result\":\"error\",\"text\":\"Flood prevention: retry after 12\"}");
            Assert.Equal("Flood prevention: retry after 12", (await Assert.ThrowsAsync<Exception>(() => api.SaveCode("12345"))).Message);
            // SaveCode still posts the code before the error is thrown.
            Assert.Equal("12345", (string)server.Requests.Last().Body["code"]);

            Setting("TelegramUrl", Server.Closed());
            var unreachable = await Assert.ThrowsAsync<Exception>(() => api.IsAuthorized());
            // An unreachable service is thrown as "not connected", with the original failure kept
            // as InnerException.
            Assert.Equal("not connected", unreachable.Message);
            Assert.NotNull(unreachable.InnerException);
        }

        /// <summary>
        /// The services: records each request (path and JSON body) and answers with the reply set
        /// for its path, or an empty JSON object.
        /// </summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// One reply per path; a later Reply replaces it, so a test can change a path's answer
            /// partway through.
            /// </summary>
            private readonly Dictionary<string, (int Status, string Body)> replies = new Dictionary<string, (int, string)>();

            public Server()
            {
                // A free port is found first because the HttpListener prefix needs a fixed port.
                Url = "http://127.0.0.1:" + FreePort();
                listener.Prefixes.Add(Url + "/");
                listener.Start();
                // The serve loop runs in the background until Dispose closes the listener.
                Task.Run(Serve);
            }

            public string Url { get; }

            /// <summary>
            /// Filled by the serve loop under the replies lock; tests read it only after awaiting
            /// the calls that made the requests.
            /// </summary>
            public List<(string Path, JObject Body)> Requests { get; } = new List<(string, JObject)>();

            /// <summary>
            /// An address where nothing listens.
            /// </summary>
            public static string Closed() => "http://127.0.0.1:" + FreePort();

            public void Reply(string path, int status, string body)
            {
                // Locked because the serve loop reads the dictionary on another thread.
                lock (replies)
                    replies[path] = (status, body);
            }

            private static int FreePort()
            {
                // Port 0 makes the OS pick a free port, which is read and then released for the
                // caller to listen on or, in Closed, to leave unused.
                var socket = new TcpListener(IPAddress.Loopback, 0);
                socket.Start();
                var port = ((IPEndPoint)socket.LocalEndpoint).Port;
                socket.Stop();
                return port;
            }

            private async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        // Once Dispose closes the listener, GetContextAsync throws, and returning
                        // ends the loop.
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    string text;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        text = reader.ReadToEnd();
                    var path = context.Request.Url.AbsolutePath;
                    (int Status, string Body) reply;
                    lock (replies)
                    {
                        // An empty body is recorded with a null Body, so a test must not index it.
                        Requests.Add((path, text.Length == 0 ? null : JObject.Parse(text)));
                        // A path without a reply gets 200 with "{}".
                        reply = replies.TryGetValue(path, out var found) ? found : (200, "{}");
                    }

                    var bytes = Encoding.UTF8.GetBytes(reply.Body);
                    context.Response.StatusCode = reply.Status;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response sends it and ends the exchange.
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
