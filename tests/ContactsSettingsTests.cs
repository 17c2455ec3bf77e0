using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Contacts, settings, the drawer's account items (web PIN, name, invite, share my address,
    /// explore), deep links and the in-app links of pushed dialogs, and the terms dialog.
    /// </summary>
    public class ContactsSettingsTests
    {
        static DeviceSession SignedIn(out UserLoginInfo user, JArray contacts = null)
        {
            var login = Accounts.Register("Ravi Kumar");
            var dir = Accounts.DataDirWith(login);
            if (contacts != null)
                Accounts.SetDeviceContacts(dir, contacts);
            user = new UserLoginInfo { Number = login.Phone, Email = login.Email, Pin = login.Token, Dir = dir };
            return new DeviceSession(dir);
        }

        class UserLoginInfo { public string Number, Email, Pin, Dir; }

        /// <summary>Opens the drawer with the toolbar's button and taps the item.</summary>
        static string Drawer(DeviceSession device, string item)
        {
            Assert.Contains("#" + item, device.Run("tap toolbar"));
            return device.Run("tap " + item);
        }

        /// <summary>The action glyph of the settings row with that title.</summary>
        static string Glyph(string screen, string title)
        {
            var lines = screen.Split('\n').Select(l => l.Trim()).ToList();
            var row = lines.FindIndex(l => l == "TextView #settings_title \"" + title + "\"");
            Assert.True(row >= 0, title + " is not on the screen:\n" + screen);
            return lines.Skip(row + 1).First(l => l.StartsWith("TextView #settings_action"));
        }

        const string On = "\\uF205", Off = "\\uF204";

        static JArray SixContacts()
        {
            var six = (JArray)Accounts.FiveContacts.DeepClone();
            six.Add(JObject.Parse(@"{""id"":""6"",""name"":""Farah Ali"",""phones"":[""9555512345""]}"));
            return six;
        }

        [Fact]
        public void ContactsAreListedFilteredByNameAndNumberAndRefreshedByPulling()
        {
            using var device = SignedIn(out var user, Accounts.FiveContacts);
            var list = Drawer(device, "nav_contacts");
            Assert.Contains("fragments: Fragment_Contacts", list);
            foreach (var name in new[] { "Asha Verma", "Bala Iyer", "Chitra Das", "Dev Patel", "Esha Khan" })
                Assert.Contains("#name \"" + name + "\"", list);
            Assert.Contains("\"chitra@outlook.com\"", list);

            var byName = device.Run("type inputSearch asha");
            Assert.Contains("Asha Verma", byName);
            Assert.DoesNotContain("Bala Iyer", byName);

            var byNumber = device.Run("type inputSearch 91234");
            Assert.Contains("Bala Iyer", byNumber);
            Assert.DoesNotContain("Asha Verma", byNumber);

            var none = device.Run("type inputSearch zzz");
            Assert.Contains("#load_view \"No Contacts Found !!\"", none);
            Assert.DoesNotContain("#name", none);

            Assert.Contains("Esha Khan", device.Run("type inputSearch "));
            Accounts.SetDeviceContacts(user.Dir, SixContacts());
            var pulled = device.Run("pull ContactsListView");
            Assert.Contains("#name \"Farah Ali\"", pulled);
            Assert.DoesNotContain("[refreshing]", pulled);
        }

        /// <summary>The start copies the device's contacts in, so the screen lists them without importing again.</summary>
        [Fact]
        public void DeviceContactsAreImportedInTheBackgroundAtStart()
        {
            using var device = SignedIn(out var user, Accounts.FiveContacts);
            Accounts.SetDeviceContacts(user.Dir, SixContacts());
            var list = Drawer(device, "nav_contacts");
            Assert.Contains("#name \"Esha Khan\"", list);
            Assert.DoesNotContain("Farah Ali", list);
        }

        [Fact]
        public void SettingsTogglesAreSavedAndReadBackAfterRestart()
        {
            string dir;
            using (var device = SignedIn(out var user))
            {
                dir = user.Dir;
                var settings = Drawer(device, "nav_settings");
                Assert.Contains("fragments: Fragment_Settings", settings);
                Assert.Contains("#settings_value \"" + user.Email + "\"", settings);
                Assert.Contains(Off, Glyph(settings, "Auto Send SMS"));
                Assert.Contains(On, Glyph(settings, "Galvevel Notifications"));
                Assert.DoesNotContain("Statement Password", settings);

                Assert.Contains(On, Glyph(device.Run("tap settings_title 3"), "Auto Send SMS"));
                Assert.Contains(Off, Glyph(device.Run("tap settings_title 4"), "Galvevel Notifications"));
                Assert.Contains("\"हिंदी\"", Glyph(device.Run("tap settings_title 1"), "Select Language"));
            }
            using (var device = new DeviceSession(dir))
            {
                var settings = Drawer(device, "nav_settings");
                Assert.Contains(On, Glyph(settings, "Auto Send SMS"));
                Assert.Contains(Off, Glyph(settings, "Galvevel Notifications"));
                Assert.Contains("\"हिंदी\"", Glyph(settings, "Select Language"));
            }
        }

        /// <summary>The statement-password row needs a secure device; switching it off asks for the device's lock.</summary>
        [Fact]
        public void BankLockRowShowsOnlyOnASecureDeviceAndAsksForTheLockToSwitchOff()
        {
            using var device = SignedIn(out var user);
            Assert.DoesNotContain("Statement Password", Drawer(device, "nav_settings"));
            device.Run("back");
            device.Run("lock on");
            var settings = Drawer(device, "nav_settings");
            Assert.Contains(On, Glyph(settings, "Statement Password"));

            Assert.Contains("[ConfirmDeviceCredentialActivity]", device.Run("tap settings_title 4"));
            var cancelled = device.Run("back");
            Assert.Contains("Failure: Unable to verify user's identity", cancelled);
            Assert.Contains(On, Glyph(cancelled, "Statement Password"));

            device.Run("tap settings_title 4");
            Assert.Contains(Off, Glyph(device.Run("unlock"), "Statement Password"));
            Assert.Contains(On, Glyph(device.Run("tap settings_title 4"), "Statement Password"));
        }

        /// <summary>Explore lists the links feed in the language chosen in settings.</summary>
        [Fact]
        public void ExploreShowsTheLinksInTheChosenLanguage()
        {
            using var device = SignedIn(out var user);
            var english = Drawer(device, "nav_explore");
            Assert.Contains("\"Explore\" fragments: Fragment_Links", english);
            Assert.Contains("\"Your horoscope today\"", english);

            Drawer(device, "nav_settings");
            device.Run("tap settings_title 1");
            var hindi = Drawer(device, "nav_explore");
            Assert.Contains("\"आज का राशिफल\"", hindi);
            Assert.DoesNotContain("Your horoscope today", hindi);
        }

        [Fact]
        public void WebPinIsShownAndChangedOnlyToALongMatchingPin()
        {
            using var device = SignedIn(out var user);
            var pin = Drawer(device, "pincard");
            Assert.Contains("#textview_pin \"" + user.Pin + "\"", pin);

            device.Run("tap txtclose");
            device.Run("type input_pass 1234567");
            device.Run("type input_confirmpass 1234567");
            Assert.Contains("error=\"Minimum Length is 8 Characters\"", device.Run("tap cardview_button"));
            device.Run("type input_pass 24681357");
            device.Run("type input_confirmpass 24681358");
            Assert.Contains("error=\"Passwords do not match\"", device.Run("tap cardview_button"));
            Assert.Null((string)Accounts.BackendUser(user.Number)["Pin"]);

            device.Run("type input_confirmpass 24681357");
            Assert.Contains("[toast] \"Success !!\"", Accounts.ScreenWith(device, device.Run("tap cardview_button"), "[toast]"));
            Assert.Equal("24681357", (string)Accounts.BackendUser(user.Number)["Pin"]);
            Assert.Contains("#textview_pin \"24681357\"", Drawer(device, "pincard"));
        }

        [Fact]
        public void NameChangeReachesTheBackendAndTheDrawer()
        {
            using var device = SignedIn(out var user);
            Assert.Contains("#input_pass \"Ravi Kumar\"", Drawer(device, "nav_name"));
            device.Run("type input_pass ");
            Assert.Contains("error=\"Field cannot be empty\"", device.Run("tap cardview_button"));

            device.Run("type input_pass Ravi Sharma");
            Assert.Contains("[toast] \"Success !!\"", Accounts.ScreenWith(device, device.Run("tap cardview_button"), "[toast]"));
            Assert.Equal("Ravi Sharma", (string)Accounts.BackendUser(user.Number)["Name"]);
            Assert.Contains("#profile_name \"Ravi Sharma\"", device.Run("tap toolbar"));
        }

        /// <summary>Each app link path opens the screen ActNamesRefer names; inbox and unknown paths leave the screen.</summary>
        [Fact]
        public void DeepLinksOpenTheScreenTheirPathNames()
        {
            using var device = SignedIn(out var user);
            Assert.Contains("fragments: Fragment_Home", device.Run("open https://inboxapp.example/inbox"));
            var screens = new[]
            {
                ("https://inboxapp.example/sent", "fragments: Fragment_IFolders"),
                ("http://www.inboxapp.example/contacts", "fragments: Fragment_Contacts"),
                ("wdmail_main://inboxapp.example/settings", "fragments: Fragment_Settings"),
                ("https://inboxapp.example/accounts", "fragments: Fragment_Accounts"),
                ("https://inboxapp.example/outbox", "fragments: Fragment_SentLocal"),
                ("https://inboxapp.example/search", "fragments: Fragment_SearchMail"),
                ("https://inboxapp.example/mysms", "fragments: Fragment_MySMS"),
                ("https://inboxapp.example/dashboard", "fragments: Fragment_Dashboard"),
            };
            foreach (var (url, expected) in screens)
                Assert.Contains(expected, device.Run("open " + url).Split('\n')[0]);

            Assert.Contains("fragments: Fragment_Dashboard", device.Run("open https://inboxapp.example/nowhere").Split('\n')[0]);
            Assert.Contains("fragments: Fragment_Dashboard", device.Run("open https://inboxapp.example/inbox").Split('\n')[0]);
            Assert.Contains("\"Invite your contacts to Wondermail\"", device.Run("open https://inboxapp.example/refer"));
            device.Run("back");
            Assert.Contains("#lbl_id \"" + user.Email + "\"", device.Run("open https://inboxapp.example/shareid"));
            device.Run("back");
            Assert.StartsWith("[SendMail]", device.Run("open wdmail_main://inboxapp.example/compose"));
        }

        [Fact]
        public void InviteAndShareMyAddressStartTheShareIntents()
        {
            using var device = SignedIn(out var user);
            Assert.Contains("\"Invite via  Other Apps\"", Drawer(device, "nav_invite"));
            var invite = device.Run("tap view_others");
            Assert.Contains("[share] chooser \"Select an Option\" SEND type=text/plain subject=\"Wondermail App Invite\"", invite);
            Assert.Contains("https://link.example/mailapp\"", invite);
            device.Run("tap action_close");

            Assert.Contains("#lbl_id \"" + user.Email + "\"", Drawer(device, "nav_inviteid"));
            var sms = device.Run("tap view_sms");
            Assert.Contains("[share] chooser \"Select an Option\" SENDTO smsto:", sms);
            Assert.Contains("sms_body=\"My new email ID is " + user.Email, sms);
            var others = device.Run("tap view_others");
            Assert.Contains("SEND type=text/plain", others);
            Assert.Contains("text=\"My new email ID is " + user.Email, others);
        }

        /// <summary>A pushed dialog's "#" button opens the screen it names; one it does not know leaves the dialog open.</summary>
        [Fact]
        public void HashLinksOfPushedDialogsOpenTheirScreens()
        {
            using var device = SignedIn(out var user);
            string Push(string link) => device.Run("push " + new JObject { ["payload"] = new JObject
            {
                ["type"] = "RPush_Url", ["title"] = "Look", ["message"] = "Something new", ["url"] = "https://www.mailapp.example/",
                ["link"] = "https://www.mailapp.example/," + link + ",Go",
            }.ToString(Newtonsoft.Json.Formatting.None) }.ToString(Newtonsoft.Json.Formatting.None));

            Push("#contacts");
            Assert.Contains("#diag_btn_tv \"Go\"", device.Run("notification 1"));
            Assert.Contains("fragments: Fragment_Contacts", device.Run("tap diag_btn_tv"));

            Push("#menu");
            device.Run("notification 1");
            var menu = device.Run("tap diag_btn_tv");
            Assert.DoesNotContain("[dialog", menu);
            Assert.Contains("#navigation_header_container", menu);
            device.Run("back");

            Push("#nowhere");
            device.Run("notification 1");
            var stays = device.Run("tap diag_btn_tv");
            Assert.Contains("[dialog", stays);
            Assert.Contains("fragments: Fragment_Contacts", stays);
        }

        [Fact]
        public void TermsOnTheSignInScreenOpenThePrivacyDialog()
        {
            using var device = new DeviceSession();
            var terms = device.Run("tap heading_common_screens");
            Assert.Contains("#heading \"Terms and Conditions\"", terms);
            Assert.Contains("url=file:///android_asset/tc.html", terms);
            Assert.False(terms.StartsWith("!"), terms);
            Assert.DoesNotContain("[dialog", device.Run("tap close"));
        }
    }
}
