using System.Collections.Generic;

namespace Shared.Sydero
{
    public class DownloadHelper
    {
        public static Dictionary<string, string> downloads = new Dictionary<string, string>();
        public static void Set(string key, string value)
        {
            if (downloads.ContainsKey(key))
            {
                downloads[key] = value;
            }
            else
            {
                downloads.Add(key, value);
            }
        }
        public static string Get(string key)
        {
            string value = null;
            if (downloads.ContainsKey(key))
            {
                value = downloads[key];
            }
            return value;
        }
    }
}
