using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Shared.Sydero
{
    /// <summary>
    /// Google sign-in for linked Gmail accounts: consent with offline access and the IMAP scope,
    /// code exchange, refresh, revoke and profile. The refresh token is kept in UserLogin.Token.
    /// </summary>
    public static class GmailConfig
    {
        public const string ClientId = "wondermail-android.apps.googleusercontent.com";
        public const string RedirectUri = "wdmail://s.mailapp.example";
        public const string Scope = "https://mail.google.com/ email profile";

        const string AuthEndpoint = "https://accounts.google.com/o/oauth2/v2/auth";
        const string TokenEndpoint = "https://oauth2.googleapis.com/token";
        const string RevokeEndpoint = "https://oauth2.googleapis.com/revoke";
        const string UserInfoEndpoint = "https://www.googleapis.com/oauth2/v2/userinfo";

        public static string GetAuthUrl()
        {
            return string.Format("{0}?client_id={1}&redirect_uri={2}&response_type=code&scope={3}&access_type=offline&prompt=consent",
                AuthEndpoint, Uri.EscapeDataString(ClientId), Uri.EscapeDataString(RedirectUri), Uri.EscapeDataString(Scope));
        }

        /// <summary>
        /// The code parameter of the redirect URI; null when there is none.
        /// </summary>
        public static string GetCode(string uri)
        {
            var query = new Uri(uri).Query.TrimStart('?');
            foreach (var part in query.Split('&'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0] == "code")
                    return Uri.UnescapeDataString(pair[1].Replace('+', ' '));
            }
            return null;
        }

        /// <summary>
        /// Exchanges the consent code for an access and a refresh token.
        /// </summary>
        public static Token GetRefreshToken(string code)
        {
            return PostToken(new NameValueCollection
            {
                { "code", code },
                { "client_id", ClientId },
                { "redirect_uri", RedirectUri },
                { "grant_type", "authorization_code" }
            });
        }

        /// <summary>
        /// A new access token for a refresh token.
        /// </summary>
        public static Token GetAccessToken(string refreshToken)
        {
            return PostToken(new NameValueCollection
            {
                { "refresh_token", refreshToken },
                { "client_id", ClientId },
                { "grant_type", "refresh_token" }
            });
        }

        static Token PostToken(NameValueCollection values)
        {
            using (var wc = new WebClient())
            {
                var response = wc.UploadValues(TokenEndpoint, "POST", values);
                return JsonConvert.DeserializeObject<Token>(Encoding.UTF8.GetString(response));
            }
        }

        public static GProfile GetUserProfile(string accessToken)
        {
            using (var wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
                return JsonConvert.DeserializeObject<GProfile>(wc.DownloadString(UserInfoEndpoint));
            }
        }

        /// <summary>
        /// Revokes a token (and with it the grant).
        /// </summary>
        public static string LogoutUser(string token)
        {
            using (var wc = new WebClient())
            {
                var response = wc.UploadValues(RevokeEndpoint, "POST", new NameValueCollection { { "token", token ?? string.Empty } });
                return Encoding.UTF8.GetString(response);
            }
        }

        /// <summary>
        /// Saves the linked account in the accounts database; it does not become the current
        /// account.
        /// </summary>
        public static void PerformFinish(GProfile profile, Token token, string accountsDbPath)
        {
            var user = new UserLogin
            {
                Email = profile.email,
                Name = profile.name,
                Password = token.access_token,
                Phone = string.Empty,
                Token = token.refresh_token,
                Is_Current = false
            };
            new MailSqlite().InsertUpdateSingle_UserLogin(user, accountsDbPath);
        }

        /// <summary>
        /// A copy of the account whose Password is a fresh access token from its refresh token.
        /// </summary>
        public static UserLogin GetGmailUser(UserLogin user)
        {
            var token = GetAccessToken(user.Token);
            return new UserLogin
            {
                Email = user.Email,
                Name = user.Name,
                Password = token.access_token,
                Phone = user.Phone,
                Token = user.Token,
                Is_Current = user.Is_Current
            };
        }
    }
}
