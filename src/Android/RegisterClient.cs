/*
 * Registers this device's push handle with a REST backend. Register first gets a registration id:
 * either the one cached in the "ANHSettings" preferences or a new one created by POST to
 * Create/{userid}. It then POSTs the platform, handle and tags to Update/{regid}. If the backend
 * answers "Gone", the cached id is dropped, a new one is created and the update is retried once.
 * Create and Update are static, block on WebClient and send JSON with a Basic authorization
 * header. Every error is rethrown to the caller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using Android.Content;
using System.ServiceModel;
using System.ServiceModel.Channels;


namespace Shared.Sydero.Android
{
    public class RegisterClient
    {
        private const string Backend_Endpoint = "https://push.example/push-backend/api/register";
        ISharedPreferences settings;
        string authorizationHeader;
        private static string PREFS_NAME = "ANHSettings";
        /// <summary>
        /// Key under which the backend registration id is stored; Register removes it when the
        /// backend reports the id as gone.
        /// </summary>
        public static string REGID_SETTING_NAME = "ANHRegistrationId";

        public RegisterClient(Context context)
        {
            settings = context.GetSharedPreferences(PREFS_NAME, FileCreationMode.Private);
            authorizationHeader = GetAuthHeader();
        }

        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }


        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// The Basic authorization value is the UTF-8 text "user:password" in Base64; for example
        /// "a:b" becomes "YTpi".
        /// </summary>
        public static string GetAuthHeader()
        {
            string header = "<USERNAME>:" + "<PASSWORD>";
            header = Base64Encode(header);

            return header;
        }

        /// <summary>
        /// The handle is sent as a JSON string literal, so abc is posted as "abc" in quotes. The
        /// raw response body is returned, and retrieveRegistrationIdOrRequestNewOne decodes it as a
        /// JSON string. WebClient throws on an error status, so those cases never return here.
        /// </summary>
        public static string Create(string handle, string userid)
        {
            try
            {
                using (var client = new WebClient())
                {


                    client.Headers[HttpRequestHeader.Accept] = "application/json";
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Headers[HttpRequestHeader.Authorization] = "Basic " + GetAuthHeader();

                    var response = client.UploadString(string.Format("{0}/Create/{1}", Backend_Endpoint, userid),
                        "POST", JsonConvert.SerializeObject(handle));
                    return response;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string Update(string regid, JObject deviceInfo)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Accept] = "application/json";
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Headers[HttpRequestHeader.Authorization] = "Basic " + GetAuthHeader();

                    // The body is deviceInfo serialized as a JSON object. The reply must be a JSON
                    // string, for example "OK" in quotes, which becomes OK.
                    var response = client.UploadString(string.Format("{0}/Update/{1}", Backend_Endpoint, regid), "POST", deviceInfo.ToString());
                    return JsonConvert.DeserializeObject<string>(response);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Register(string handle, List<string> tags, string userid, bool forceupdate)
        {
            try
            {
                var regid = retrieveRegistrationIdOrRequestNewOne(handle, userid, forceupdate);
                var deviceInfo = new JObject();
                deviceInfo.Add("Platform", "gcm");
                deviceInfo.Add("Handle", handle);
                deviceInfo.Add("Tags", new JArray(tags));
                string response = Update(regid, deviceInfo);
            
                // Backend status names are compared as text: HttpStatusCode.OK.ToString() is "OK"
                // and Gone is "Gone". Any other reply throws.
                if (response == HttpStatusCode.OK.ToString())
                {
                    return;
                }
                else if (response == HttpStatusCode.Gone.ToString())
                {
                    // Once the stored id is removed, the next lookup must call Create whatever
                    // forceupdate is. Only one retry is made, and a second non-OK reply throws.
                    settings.Edit().Remove(RegisterClient.REGID_SETTING_NAME).Commit();
                    regid = retrieveRegistrationIdOrRequestNewOne(handle, userid, forceupdate);
                    response = Update(regid, deviceInfo);
                    if (response != HttpStatusCode.OK.ToString())
                    {
                        throw new Exception("Error upserting registration");
                    }
                    return;
                }
                else
                {
                    throw new Exception("Error upserting registration");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The cached id is reused only when it exists and forceupdate is false. Otherwise a new id
        /// is created, and Commit writes it before returning, replacing any earlier value.
        /// </summary>
        private string retrieveRegistrationIdOrRequestNewOne(string handle, string userid, bool forceupdate)
        {
            if (settings.Contains(RegisterClient.REGID_SETTING_NAME) && !forceupdate)
                return settings.GetString(RegisterClient.REGID_SETTING_NAME, null);

            var response = Create(handle, userid);
            var registrationId = JsonConvert.DeserializeObject<string>(response);

            settings.Edit().PutString(RegisterClient.REGID_SETTING_NAME, registrationId).Commit();

            return registrationId;
        }

    }

}
