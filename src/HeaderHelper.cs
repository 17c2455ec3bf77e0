using System;
using System.Net;
using System.Text;

namespace Shared.Sydero
{
    /// <summary>
    /// Authorization for the app's backend: HTTP Basic with the account's address and password.
    /// </summary>
    public static class HeaderHelper
    {
        public static string GenerateToken(UserLogin user)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", user.Email, user.Password)));
        }

        public static void AddHeader(WebClient wc, UserLogin login)
        {
            wc.Headers[HttpRequestHeader.Accept] = "application/json";
            if (login != null)
            {
                wc.Headers[HttpRequestHeader.Authorization] = "Basic " + GenerateToken(login);
            }
        }
    }
}
