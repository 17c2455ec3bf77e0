using System.IO;
using System.Threading;
using MailKit.Net.Imap;
using Shared.Sydero;
using Shared.Sydero.Android;
using Shared.Sydero.Android.Utilities;
using Xunit;

namespace Tests
{
    public class SignInTests
    {
        /// <summary>From the terms screen through code, name and gender to the home screen.</summary>
        static string SignIn(DeviceSession device, string number, string name)
        {
            device.Run("tap action_privacyscreen");
            device.Run("tap action_langscreen");
            device.Run("type phone_numberscreen " + number);
            device.Run("tap action_numberscreen");
            device.Run("type otpet_otpscreen " + Accounts.Otp(number));
            device.Run("tap action_otpscreen");
            device.Run("type nameet_namescreen " + name);
            var next = device.Run("tap action_namescreen");
            if (next.Contains("#radioGroup_gender"))
            {
                device.Run("tap gender_female");
                device.Run("tap agrp_middle");
                next = device.Run("tap action_namescreen");
            }
            Assert.Contains(name, next);
            device.Run("tap tvStartAction");
            string tour = "";
            for (int i = 0; i < 8 && !tour.Contains("#action_finish"); i++)
                tour = device.Run("tap action_right");
            var home = device.Run("tap action_finish");
            for (int i = 0; i < 40 && !home.Contains("Fragment_Home"); i++)
            {
                Thread.Sleep(250);
                home = device.Run("screen");
            }
            return home;
        }

        /// <summary>A new number signs in with the code the backend sent, and lands on home.</summary>
        [Fact]
        public void NewNumberSignsInWithItsCodeAndLandsOnHome()
        {
            var number = Accounts.NewNumber();
            using var device = new DeviceSession();
            device.Run("tap action_privacyscreen");
            device.Run("tap action_langscreen");
            device.Run("type phone_numberscreen " + number);
            Assert.Contains("#otpet_otpscreen", device.Run("tap action_numberscreen"));
            device.Run("type otpet_otpscreen 000000");
            Assert.Contains("error=\"Wrong OTP !!\"", device.Run("tap action_otpscreen"));
            device.Run("back");

            using (var again = new DeviceSession(device.DataDir))
            {
                var home = SignIn(again, number, "Ravi Kumar");
                Assert.Contains("fragments: Fragment_Home", home);
                Assert.Contains("tab=\"Home\" [selected]", home);
            }

            // The account is stored as current: the next start goes straight to home, and its
            // mailbox takes the stored password.
            using var restart = new DeviceSession(device.DataDir);
            Assert.Contains("fragments: Fragment_Home", restart.StartScreen);
            StandIn.DeviceState.DataDir = device.DataDir;
            var login = new MailSqlite().GetSingle_UserLogin(Folder.DataBasePath_Accounts_User());
            Assert.Equal(number + "@mailapp.example", login.Email);
            Assert.Contains(login.Email + ":", File.ReadAllText(Path.Combine(Accounts.StateDir, "mail", "passwd")));
            using var imap = new ImapClient();
            imap.Connect("imap.mailapp.example", 993, true);
            imap.Authenticate(login.Email, login.Password);
        }

        /// <summary>A registered number with mail in its mailbox returns without the gender
        /// screen, and the first load brings its mail.</summary>
        [Fact]
        public void ReturningNumberLoadsItsMail()
        {
            var old = Accounts.Register("Old Friend");
            Accounts.Deliver(old.Email, "Welcome back", "Your mail waited for you.");
            using var device = new DeviceSession();
            var home = SignIn(device, old.Phone, "Old Friend");
            Assert.Contains("fragments: Fragment_Home", home);
            Assert.Contains("Welcome back", home);
        }

        /// <summary>When the backend refuses the registration (the code was replaced meanwhile),
        /// the retry dialog shows and nothing is stored.</summary>
        [Fact]
        public void RefusedRegistrationOffersRetry()
        {
            var number = Accounts.NewNumber();
            using var device = new DeviceSession();
            device.Run("tap action_privacyscreen");
            device.Run("tap action_langscreen");
            device.Run("type phone_numberscreen " + number);
            device.Run("tap action_numberscreen");
            device.Run("type otpet_otpscreen " + Accounts.Otp(number));
            device.Run("tap action_otpscreen");
            OTPHelper.Send_OtpFunction(new HockeyIHelper(), number);
            device.Run("type nameet_namescreen Late Comer");
            device.Run("tap action_namescreen");
            device.Run("tap gender_male");
            device.Run("tap agrp_young");
            var screen = device.Run("tap action_namescreen");
            for (int i = 0; i < 20 && !screen.Contains("Retry"); i++)
            {
                Thread.Sleep(250);
                screen = device.Run("screen");
            }
            Assert.Contains("Please Click Retry to try again", screen);
            StandIn.DeviceState.DataDir = device.DataDir;
            Assert.Equal(0, new MailSqlite().FindCount_UserLogin(Folder.DataBasePath_Accounts_User()));
        }

        /// <summary>The accounts screen's add card signs in a second number, which becomes current.</summary>
        [Fact]
        public void AddedNumberBecomesTheCurrentAccount()
        {
            var first = Accounts.Register("Asha Rao");
            using var device = new DeviceSession(Accounts.DataDirWith(first));
            device.Run("open https://inboxapp.example/accounts");
            device.Run("tap cardlayout_addaccount");
            Assert.Contains("Terms and Conditions", device.Run("tap title 1"));

            var second = Accounts.NewNumber();
            Assert.Contains("fragments: Fragment_Home", SignIn(device, second, "Meena Iyer"));
            var accounts = device.Run("open https://inboxapp.example/accounts");
            Assert.Contains(first.Email, accounts);
            Assert.Contains(second + "@mailapp.example", accounts);
        }

        /// <summary>A number that is not ten digits is refused before any code is asked for.</summary>
        [Fact]
        public void ShortNumberIsRefused()
        {
            using var device = new DeviceSession();
            device.Run("tap action_privacyscreen");
            device.Run("tap action_langscreen");
            device.Run("type phone_numberscreen 12345");
            var screen = device.Run("tap action_numberscreen");
            Assert.Contains("#number_til error=", screen);
            Assert.DoesNotContain("#otpet_otpscreen", screen);
        }
    }
}
