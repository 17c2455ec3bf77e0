using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace Shared.Sydero
{
    /// <summary>
    /// The backend's user calls: registration, web PIN and name changes. Each throws on failure, so
    /// the caller's error path runs.
    /// </summary>
    public static class UserTasks
    {
        /// <summary>
        /// Registers the number (or signs an existing one in) and returns the mailbox password.
        /// </summary>
        public static UserData AddUser(UserReg reg, IHockeyHelper helper)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    HeaderHelper.AddHeader(wc, null);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    var result = wc.UploadString(AppConfig.Get_User_Urls(reg.User.Email).Register, JsonConvert.SerializeObject(reg));
                    return JsonConvert.DeserializeObject<UserData>(result);
                }
            }
            catch (Exception e)
            {
                helper.TrackEvent("AddUserError", new Dictionary<string, string>() { { "User", reg?.User?.Email ?? "Null" }, { "Error", e.Message } });
                throw;
            }
        }

        /// <summary>
        /// Sets the web PIN of the current login on the server, then stores it as the login's Token.
        /// </summary>
        public static void UpdatePin(string path, string pin, IHockeyHelper helper)
        {
            var login = Mail.CurrentUserLogin;
            Post(AppConfig.Get_User_Urls(login.Email).UpdatePin, login, new { Pin = pin }, "UpdatePinError", helper);
            login.Token = pin;
            new MailSqlite().InsertUpdateSingle_UserLogin(login, path);
        }

        /// <summary>
        /// Changes the display name on the server, then in the stored login.
        /// </summary>
        public static void UpdateName(string path, string name, IHockeyHelper helper)
        {
            var login = Mail.CurrentUserLogin;
            Post(AppConfig.Get_User_Urls(login.Email).UpdateName, login, new { Name = name }, "UpdateNameError", helper);
            login.Name = name;
            new MailSqlite().InsertUpdateSingle_UserLogin(login, path);
        }

        static void Post(string url, UserLogin login, object body, string error, IHockeyHelper helper)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    HeaderHelper.AddHeader(wc, login);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.UploadString(url, JsonConvert.SerializeObject(body));
                }
            }
            catch (Exception e)
            {
                helper.TrackEvent(error, new Dictionary<string, string>() { { "User", login.Email }, { "Error", e.Message } });
                throw;
            }
        }

        /// <summary>
        /// The recipients of a comma-separated address list that are phone numbers: a bare number,
        /// or a number at the app's own domain.
        /// </summary>
        public static List<string> Get_EmailsFromAddressList(string addresses)
        {
            return (addresses ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .Where(x =>
                {
                    var parts = x.Split('@');
                    var local = parts[0].TrimStart('+');
                    return local.Length >= 10 && local.All(char.IsDigit) && (parts.Length == 1 || AppConfig.WondermailDomains.Contains(parts[1].ToLower()));
                })
                .ToList();
        }
    }
}
