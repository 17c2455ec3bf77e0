using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Tests
{
    public static partial class Accounts
    {
        /// <summary>The five device contacts the contacts tests start with: numbers and e-mails.</summary>
        public static readonly JArray FiveContacts = JArray.Parse(@"[
            {""id"":""1"",""name"":""Asha Verma"",""phones"":[""+91 98765-43210""],""emails"":[""asha@gmail.com""]},
            {""id"":""2"",""name"":""Bala Iyer"",""phones"":[""9123456780""]},
            {""id"":""3"",""name"":""Chitra Das"",""emails"":[""chitra@outlook.com""]},
            {""id"":""4"",""name"":""Dev Patel"",""phones"":[""9988776655""],""emails"":[""dev@mailapp.example""]},
            {""id"":""5"",""name"":""Esha Khan"",""phones"":[""9000011111""]}]");

        /// <summary>Writes the device's contacts (data/contacts.json) in the data folder.</summary>
        public static void SetDeviceContacts(string dataDir, JArray contacts)
        {
            Directory.CreateDirectory(Path.Combine(dataDir, "data"));
            File.WriteAllText(Path.Combine(dataDir, "data", "contacts.json"), contacts.ToString());
        }

        /// <summary>The registered user's record in the backend's data, by number.</summary>
        public static JObject BackendUser(string number)
        {
            return (JObject)JObject.Parse(File.ReadAllText(Path.Combine(StateDir, "backend.json")))["Users"][number];
        }

        /// <summary>The screen a command printed, or, until the text shows, the next ones: for work that runs off the device's UI queue.</summary>
        public static string ScreenWith(DeviceSession device, string screen, string text)
        {
            for (int i = 0; i < 40 && !screen.Contains(text); i++)
            {
                Thread.Sleep(250);
                screen = device.Run("screen");
            }
            return screen;
        }
    }
}
