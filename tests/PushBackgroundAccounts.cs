using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Tests
{
    public static partial class Accounts
    {
        /// <summary>The push backend's registrations of a user, as its data file holds them.</summary>
        public static List<JObject> PushRegistrations(string user)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(StateDir, "backend.json")));
            return ((JObject)data["Push"]).Properties().Select(p => (JObject)p.Value).Where(r => (string)r["User"] == user).ToList();
        }

        /// <summary>The registration id the app keeps in its ANHSettings preferences (null when none).</summary>
        public static string StoredRegistrationId(string dataDir)
        {
            var file = Path.Combine(dataDir, "data", "shared_prefs", "ANHSettings.json");
            return File.Exists(file) ? (string)JObject.Parse(File.ReadAllText(file))["ANHRegistrationId"] : null;
        }

        /// <summary>Polls the screen until it contains the text, for at most the given seconds.</summary>
        public static string WaitFor(DeviceSession device, string text, int seconds = 15)
        {
            var screen = device.Run("screen");
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !screen.Contains(text) && DateTime.UtcNow < end;)
            {
                Thread.Sleep(300);
                screen = device.Run("screen");
            }
            return screen;
        }
    }
}
