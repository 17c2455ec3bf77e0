using System.Threading;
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

            using var again = new DeviceSession(device.DataDir);
            var home = SignIn(again, number, "Ravi Kumar");
            Assert.Contains("fragments: Fragment_Home", home);
            Assert.Contains("tab=\"Home\" [selected]", home);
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
