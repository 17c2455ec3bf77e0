using System;
using System.Collections.Generic;
using Android.Content;
using Android.Telephony;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Sends SMS from the device: plain texts, and the SMS copies of a sent mail to the recipients
    /// the backend named as phone numbers.
    /// </summary>
    public static class SmsNotificationHelper
    {
        /// <summary>
        /// Outcome of one send. Message holds the error text when Status is Failure.
        /// </summary>
        public class SmsSendResult
        {
            public EnumSendResult Status { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Sends the text to the number, split into parts when it is longer than one SMS. Blank
        /// text is not sent and gives EmptyText.
        /// </summary>
        public static SmsSendResult sendSMS(string number, string text, Context context)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new SmsSendResult { Status = EnumSendResult.EmptyText };
            }
            if (string.IsNullOrWhiteSpace(number))
            {
                return new SmsSendResult { Status = EnumSendResult.Failure, Message = "No number" };
            }
            try
            {
                SmsManager manager = SmsManager.Default;
                IList<string> parts = manager.DivideMessage(text);
                if (parts.Count > 1)
                {
                    manager.SendMultipartTextMessage(number.Trim(), null, parts, null, null);
                }
                else
                {
                    manager.SendTextMessage(number.Trim(), null, text, null, null);
                }
                return new SmsSendResult { Status = EnumSendResult.Success };
            }
            catch (Exception e)
            {
                var list = new Dictionary<string, string>()
                {
                    { "Id", (Mail.CurrentUser != null) ? Mail.CurrentUser.Address : "Null" },
                    { "Error", e.Message }
                };
                Utility.UpdateHockey("SmsSendError", list, true);
                return new SmsSendResult { Status = EnumSendResult.Failure, Message = e.Message };
            }
        }

        /// <summary>
        /// Sends one SMS to every number the backend returned for a sent mail. Temp is the message
        /// text; its "{0}" is replaced by the number's Key (the link to the mail). Without a "{0}"
        /// the Key is appended. Returns how many were sent.
        /// </summary>
        public static int sendMailSMS(SmsObj obj, Context context)
        {
            int sent = 0;
            if (obj == null || obj.Numbers == null)
            {
                return sent;
            }
            foreach (var map in obj.Numbers)
            {
                if (map == null || string.IsNullOrWhiteSpace(map.Number))
                {
                    continue;
                }
                var template = string.IsNullOrWhiteSpace(obj.Temp) ? "I have sent you an email message, please click {0}" : obj.Temp;
                var text = template.Contains("{0}") ? template.Replace("{0}", map.Key ?? string.Empty) : (template + " " + (map.Key ?? string.Empty)).Trim();
                var result = sendSMS(map.Number, text, context);
                if (result.Status == EnumSendResult.Success)
                {
                    sent++;
                }
            }
            Utility.UpdateHockey("Send Mail SMS", new Dictionary<string, string>()
            {
                { "Id", (Mail.CurrentUser != null) ? Mail.CurrentUser.Address : "Null" },
                { "Count", sent.ToString() }
            }, true);
            return sent;
        }
    }
}
