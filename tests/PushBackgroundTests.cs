using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Newtonsoft.Json;
using Shared.Sydero.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Push messages and their notifications and dialogs, the push registration, the background
    /// job with the network switch, the links feed, and the receivers Android calls.
    /// </summary>
    public class PushBackgroundTests
    {
        static string Push(string type, string title = null, string message = null, string link = null, string url = null)
        {
            var payload = JsonConvert.SerializeObject(new { type, title, message, link, url });
            return "push " + JsonConvert.SerializeObject(new Dictionary<string, string> { { "payload", payload } });
        }

        static DeviceSession SignedIn(out Shared.Sydero.UserLogin login)
        {
            login = Accounts.Register("Asha Rao");
            return new DeviceSession(Accounts.DataDirWith(login));
        }

        /// <summary>A BigText push shows its notification and, tapped, its dialog; an RPush_Url
        /// one opens its page in a dialog whose button runs its "#" link.</summary>
        [Fact]
        public void PushNotificationOpensItsDialogWhoseButtonRunsTheLink()
        {
            using var device = SignedIn(out _);
            Assert.Contains("[notification 1] \"Offer\" \"Read all about it\" [big text]", device.Run(Push("BigText", "Offer", "Read all about it")));
            var dialog = device.Run("notification 1");
            Assert.Contains("[dialog AlertDialog] \"Offer\"", dialog);
            Assert.Contains("\"Read all about it\"", dialog);
            device.Run("tap positive");

            Assert.Contains("[notification 1] \"New page\" \"Have a look\"", device.Run(Push("RPush_Url", "New page", "Have a look", "https://www.mailapp.example/,#sent,See sent")));
            var web = device.Run("notification 1");
            Assert.Contains("WebView #browser1 url=https://www.mailapp.example/", web);
            Assert.Contains("#diag_btn_tv \"See sent\"", web);
            var sent = device.Run("tap diag_btn_tv");
            Assert.Contains("\"Sent Mails\" fragments: Fragment_IFolders", sent);
            Assert.DoesNotContain("[dialog", sent);
        }

        /// <summary>A SyncWdmail push shows nothing itself and starts a refresh that brings a newly
        /// delivered mail onto the home screen.</summary>
        [Fact]
        public void SyncPushFetchesNewMail()
        {
            using var device = SignedIn(out var login);
            var subject = "Sync " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Accounts.Deliver(login.Email, subject, "Fetched by the sync push");
            device.Run(Push("SyncWdmail"));
            Assert.Contains("#subject \"" + subject + "\"", Accounts.WaitFor(device, subject));
        }

        /// <summary>A token refresh registers the token with the push backend under the user, tagged
        /// for news; a second refresh updates the same registration with the new token.</summary>
        [Fact]
        public void TokenRefreshRegistersWithThePushBackend()
        {
            using var device = SignedIn(out var login);
            device.Run("token");
            var first = Accounts.StoredRegistrationId(device.DataDir);
            var registered = Assert.Single(Accounts.PushRegistrations(login.Email));
            Assert.Equal(first, (string)registered["RegistrationId"]);
            Assert.Equal("gcm", (string)registered["Platform"]);
            Assert.Equal(new[] { "news" }, registered["Tags"].Select(t => (string)t));

            device.Run("token");
            Assert.Equal(first, Accounts.StoredRegistrationId(device.DataDir));
            var now = Assert.Single(Accounts.PushRegistrations(login.Email));
            Assert.Equal(first, (string)now["RegistrationId"]);
            Assert.NotEqual((string)registered["Handle"], (string)now["Handle"]);
        }

        /// <summary>Offline, a sent mail stays queued through the job and the no-internet state
        /// shows; back online the job sends it and fetches the new mail.</summary>
        [Fact]
        public void JobSendsQueuedMailAndFetchesNewMailOnceOnline()
        {
            using var device = SignedIn(out var login);
            device.Run("net off");
            device.Run("tap home_compose");
            device.Run("type to someone@outlook.com");
            device.Run("type subject Queued while offline");
            device.Run("type body Sent by the job");
            Assert.Contains("[toast] \"Mail is being Sent !!\"", device.Run("tap button_send"));
            device.Run("job");
            Assert.Contains("#sent_status \"Mail will be send soon\"", device.Run("tap home_outbox"));
            device.Run("back");
            Assert.Contains("[snackbar] \"Inetrnet Not Working !!\" action: Retry", device.Run("tap home_sent"));
            device.Run("back");

            device.Run("net on");
            var subject = "Job " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Accounts.Deliver(login.Email, subject, "Fetched by the job");
            device.Run("job");
            Assert.Contains("#subject \"" + subject + "\"", Accounts.WaitFor(device, subject));
            device.Run("tap home_outbox");
            Assert.Contains("#sent_status \"Mail Sent Sucessfully\"", Accounts.WaitFor(device, "Mail Sent Sucessfully"));
        }

        /// <summary>The Explore screen lists the backend's links under their group titles, and a
        /// tapped link opens in the browser.</summary>
        [Fact]
        public void LinksFeedListsGroupsAndOpensALink()
        {
            using var device = SignedIn(out _);
            var links = device.Run("open https://www.inboxapp.example/explore");
            Assert.Contains("\"Explore\" fragments: Fragment_Links", links);
            var titles = links.Split('\n').Where(l => l.Contains("#clinkTitle")).ToList();
            Assert.True(titles.Count >= 3, links);
            Assert.Contains("\"Your horoscope today\"", titles[0]);
            Assert.Contains("\"News\"", titles[1]);
            var names = links.Split('\n').Where(l => l.Contains("#zodiacName")).ToList();
            int india = names.FindIndex(l => l.Contains("\"India\"")) + 1;
            Assert.Contains("[browser] https://www.thehindu.com/news/national/", device.Run("tap zodiacName " + india));
        }

        /// <summary>The store's install referrer and the launcher's widget update reach their
        /// receivers without an error.</summary>
        [Fact]
        public void InstallReferrerAndWidgetReceiversRun()
        {
            using var device = SignedIn(out _);
            var referrer = device.Run("broadcast com.android.vending.INSTALL_REFERRER referrer=utm_source%3Dfriend");
            var widget = device.Run("broadcast android.appwidget.action.APPWIDGET_UPDATE");
            foreach (var screen in new[] { referrer, widget })
            {
                Assert.DoesNotContain("[error]", screen);
                Assert.DoesNotContain("! ", screen);
                Assert.Contains("fragments: Fragment_Home", screen);
            }
        }

        /// <summary>Each push type gets its own kind of notification; Invalidate, Test, an unknown
        /// type and a message without a payload show none.</summary>
        [Fact]
        public void PushTypesMapToTheirNotifications()
        {
            using var device = SignedIn(out _);
            Assert.Contains("\"P\" \"p\" [picture]\n", device.Run(Push("BigPicture", "P", "p", "https://www.mailapp.example/a.png", "https://www.mailapp.example/a.png")).Replace("\r", ""));
            Assert.Contains("\"A\" \"a\" [big text]\n", device.Run(Push("ActWindow_New", "A", "a", "https://www.mailapp.example/")).Replace("\r", ""));
            Assert.Contains("\"I\" \"i\"\n", device.Run(Push("RPush_Img", "I", "i", "https://www.mailapp.example/a.png")).Replace("\r", ""));
            Assert.Contains("\"T1\" \"t1\"\n", device.Run(Push("Tips1", "T1", "t1")).Replace("\r", ""));
            Assert.Contains("\"T2\" \"t2\" [big text]\n", device.Run(Push("Tips2", "T2", "t2")).Replace("\r", ""));
            Assert.Contains("\"S\" \"s\" [big text] [ongoing] actions: Confirm, Cancel", device.Run(Push("SmsConfirm", "S", "s")));
            var update = device.Run(Push("UpdateApp", "U", "u"));
            Assert.Contains("[notification 7] \"U\" \"u\" [picture]", update);
            Assert.Contains("[browser] market://details?id=com.galvevel.ezmail.android.shared_ezmail_android", device.Run("notification 7"));

            foreach (var quiet in new[] { Push("Invalidate", "X", "x"), Push("Test", "X", "x"), Push("Nope", "X", "x"), "push {\"other\":\"x\"}", "push {\"payload\":\"\"}" })
            {
                var screen = device.Run(quiet);
                Assert.DoesNotContain("[notification", screen);
                Assert.DoesNotContain("[error]", screen);
            }
        }

        /// <summary>A stored registration the backend no longer knows ("Gone") is dropped, a new one
        /// made and updated; a stored one it knows is updated in place.</summary>
        [Fact]
        public void PushRegistrationRetriesOnGoneAndUpdatesAKnownOne()
        {
            var dir = DeviceSession.NewDataDir();
            StandIn.DeviceState.DataDir = dir;
            var context = new ContextWrapper();
            var user = "push-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mailapp.example";
            context.GetSharedPreferences("ANHSettings", FileCreationMode.Private).Edit().PutString(RegisterClient.REGID_SETTING_NAME, "0123456789abcdef01234567").Commit();

            new RegisterClient(context).Register("handle-one-" + user, new List<string> { "news" }, user, false);
            var id = Accounts.StoredRegistrationId(dir);
            Assert.NotEqual("0123456789abcdef01234567", id);
            var created = Assert.Single(Accounts.PushRegistrations(user));
            Assert.Equal(id, (string)created["RegistrationId"]);
            Assert.Equal("gcm", (string)created["Platform"]);

            new RegisterClient(context).Register("handle-two-" + user, new List<string> { "news" }, user, false);
            Assert.Equal(id, Accounts.StoredRegistrationId(dir));
            var updated = Assert.Single(Accounts.PushRegistrations(user));
            Assert.Equal(id, (string)updated["RegistrationId"]);
            Assert.Equal("handle-two-" + user, (string)updated["Handle"]);
        }
    }
}
