/*
 * Dispatches one message to a customer over the chosen channel and reports the outcome as a pair
 * of an SMS result and a Telegram result. Each case fills only the half it concerns; the other
 * keeps its default of failure with no message, so callers must read the half that matches the
 * channel. Telegram bot sends go through TelegramBot with chat ids looked up by customer, while
 * the Telegram channel uses the Telegram client and asks the user for a login code on the UI
 * thread when it is not authorized.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Salary.Pages.Database;

namespace Salary.Classes
{
    public class SendMessage
    {
        public const string UserNotSignedToBot = "کاربر در بات ثبت نام نکرده است";
        public const string WrongUser = "Wrong User";

        /// <summary>
        /// Maps the stored uppercase channel names; any other string, including one in a different
        /// case, throws, and TelegramBot has no name here.
        /// </summary>
        public static MessageTypes GetMessageType(string type)
        {
            switch (type)
            {
                case "SMS":
                    return MessageTypes.SMS;
                case "WHATSAPP":
                    return MessageTypes.Whatsapp;
                case "TELEGRAM":
                    return MessageTypes.Telegram;
                case "COPY":
                    return MessageTypes.CopyToClipboard;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static async Task<(SMSResult, TelegramResult)> Send(
            int customerId,
            MessageTypes type,
            long phoneNumber,
            SMSArgs sMSArgs,
            string otherTypeText,
            TelegramArgs telegramArgs = null,
            bool isTextHtmlFormat = false,
            bool isLocalUser = false)
        {
            SMSResult sMSResponse = new SMSResult();
            TelegramResult telegramResponce = new TelegramResult();

            switch (type)
            {
                // Sends the text, then the optional photo, to the chat ids found for the customer;
                // when no chats are found the result carries the not-signed-to-bot error.
                case MessageTypes.TelegramBot:
                    var botChats = await Classes.TelegramBot.GetChats(customerId, isLocalUser);
                    if (botChats.Found)
                    {
                        await Classes.TelegramBot.SendMessage(botChats.ChatIDs, otherTypeText, isTextHtmlFormat);

                        if (telegramArgs != null)
                        {
                            await Classes.TelegramBot.SendImage(
                                botChats.ChatIDs,
                                telegramArgs.PhotoURL,
                                telegramArgs.PhotoCaption,
                                isTextHtmlFormat);
                        }

                        telegramResponce.IsOK = true;
                    }
                    else
                    {
                        telegramResponce.IsOK = false;
                        telegramResponce.Error = UserNotSignedToBot;
                    }

                    break;

                case MessageTypes.SMS:

                    sMSResponse = await Classes.SMS.SendSMS(sMSArgs, phoneNumber.ToString(), DatabaseOperator.SMSKey);

                    // The bot copy is sent only after a successful SMS and only when there is
                    // text; its outcome is not recorded, so the Telegram half stays at its
                    // default.
                    if (sMSResponse.Success)
                    {
                        if (!string.IsNullOrEmpty(otherTypeText))
                        {
                            var chats = await Classes.TelegramBot.GetChats(customerId, isLocalUser);
                            if (chats.Found)
                            {
                                await Classes.TelegramBot.SendMessage(
                                    chats.ChatIDs,
                                    otherTypeText,
                                    isTextHtmlFormat);

                                if (telegramArgs != null)
                                {
                                    await Classes.TelegramBot.SendImage(
                                        chats.ChatIDs,
                                        telegramArgs.PhotoURL,
                                        telegramArgs.PhotoCaption,
                                        isTextHtmlFormat);
                                }
                            }
                        }
                    }

                    break;

                // WhatsApp's outcome is written into the Telegram half of the pair.
                case MessageTypes.Whatsapp:
                    (telegramResponce.IsOK, telegramResponce.Error) = await WhatsApp.Send(otherTypeText, phoneNumber.ToString());
                    break;

                case MessageTypes.CopyToClipboard:
                    // Nothing is sent, so both halves keep their failed defaults.
                    MyClipboard.SetText(otherTypeText);
                    break;

                case MessageTypes.Telegram:
                    var retTelegram = false;
                    var errorTelegram = string.Empty;
                    // Runs on a pool thread so the Telegram client's awaits stay off the UI
                    // thread; the flags below are read only after this task completes.
                    await Task.Run(async () =>
                    {
                        var api = new Classes.Telegram();
                        try
                        {
                            if (!await api.IsAuthorized())
                            {
                                // The code dialog must be created on the UI thread; Invoke returns
                                // the async lambda's task, which is awaited so the code is saved
                                // before sending.
                                await Application.Current.Dispatcher.Invoke(async () =>
                                {
                                    var w = new TelegramCode();
                                    var ret = w.ShowDialog();
                                    // A closed or cancelled dialog skips SaveCode, and the send
                                    // below is still attempted.
                                    if (!ret.HasValue)
                                        return;
                                    if (!ret.Value)
                                        return;
                                    await api.SaveCode(w.Code.ToString());
                                });
                            }

                            // A TelegramArgs object passed in by the caller has its Text
                            // overwritten with otherTypeText.
                            if (telegramArgs == null)
                                telegramArgs = new TelegramArgs();
                            telegramArgs.Text = otherTypeText;
                            await api.SendMessage(phoneNumber.ToString(), telegramArgs);
                            retTelegram = true;
                        }
                        catch(Exception e)
                        {
                            // Two known exception messages are turned into user-facing text; any
                            // other keeps its own message, and each appends the inner exception's
                            // message when present.
                            if (e.Message == "not connected")
                            {
                                errorTelegram = "خطا در اتصال به سرور تلگرام" + Environment.NewLine + e.InnerException?.Message;
                                return;
                            }

                            if (e.Message == "not sign up")
                            {
                                errorTelegram = "کاربر مورد نظر در تلگرام ثبت نام نکرده است" + Environment.NewLine + e.InnerException?.Message;
                                return;
                            }

                            errorTelegram = e.Message + Environment.NewLine + e.InnerException?.Message;
                        }
                    });
                    telegramResponce.IsOK = retTelegram;
                    telegramResponce.Error = errorTelegram;
                    break;
            }

            return (sMSResponse, telegramResponce);
        }
    }
}
