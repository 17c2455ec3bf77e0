/*
 * Requests an OTP for a phone number from a service URL built by AppConfig and parses the reply,
 * and also generates six-character codes locally from a cryptographic random source. OUser is the
 * JSON shape the service reply is parsed into.
 */
using Android.Content;
using HockeyApp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Shared.Sydero
{
    public class OTPHelper
    {
        /// <summary>
        /// On any failure it logs the number and the error messages, including any inner error, to
        /// HockeyApp and rethrows. A reply that parses to invalid inner JSON returns null instead.
        /// </summary>
        public static OUser Send_OtpFunction(IHockeyHelper helper,string number)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    var result = wc.DownloadString(AppConfig.GetSendOtpUrl(number));
                    // The reply is a JSON string whose content is itself JSON, so it is decoded
                    // twice: first to a string, then into OUser.
                    var otpResult = JsonConvert.DeserializeObject<string>(result);

                    return OUser.Parse(otpResult);
                }
            }
            catch(Exception e)
            {
                helper.TrackEvent("SendOtpFunctionError", new Dictionary<string, string>() { { "User",number},{ "Error",e.Message},{ "InnerError",e.InnerException!=null?e.InnerException.Message:"Null"} });
                throw e;
            }

            
        }

        /// <summary>
        /// Builds a six-character code with no character repeated. Numbers-only codes therefore use
        /// six distinct digits out of ten.
        /// </summary>
        public static string GenerateOTP(bool numbersonly)
        {
            string smalCaps = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            string capitalCaps = "abcdefghijklmnopqrstuvwxyz";
            string numbers = "1234567890";

            string chars = numbers;

            if(!numbersonly)
            {
                // chars already holds the digits, so the pool is 10+26+26+10 = 72 entries, and
                // each digit is twice as likely per draw as a letter.
                chars = $"{chars}{smalCaps}{capitalCaps}{numbers}";
            }

            int OTPLength = 6;
            string OTP = string.Empty;

            using (var rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < OTPLength; i++)
                {
                    string OTP_char = string.Empty;
                    do
                    {
                        int randomNum = NextRandom(rng, chars.Length);
                        OTP_char = chars.ToCharArray()[randomNum].ToString();
                    } while (OTP.IndexOf(OTP_char) != -1);
                    OTP += OTP_char;
                }
            }
            return OTP;
        }

        /// <summary>
        /// Returns an unbiased value in [0, max) by rejection sampling; max must be positive. For
        /// max 10: uint.MaxValue % 10 is 5, so limit is 4294967290, the six values from there up
        /// are redrawn, and the rest split evenly across 0-9.
        /// </summary>
        private static int NextRandom(RandomNumberGenerator rng, int max)
        {
            byte[] buffer = new byte[4];
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(value % (uint)max);
        }
    }

    public class OUser
    {
        public string OTP { get; set; }

        public bool IsOld { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Any deserialization exception yields null rather than propagating.
        /// </summary>
        public static OUser Parse(string input)
        {
            try
            {
                return JsonConvert.DeserializeObject<OUser>(input);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
