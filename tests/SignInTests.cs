using System.Threading;
using Xunit;

namespace Tests
{
    public class SignInTests
    {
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

            device.Run("type otpet_otpscreen " + Accounts.Otp(number));
            device.Run("tap action_otpscreen");
            device.Run("type nameet_namescreen Ravi Kumar");
            device.Run("tap action_namescreen");
            device.Run("tap gender_female");
            device.Run("tap agrp_middle");
            var welcome = device.Run("tap action_namescreen");
            Assert.Contains("Congratulations Ravi Kumar", welcome);
            Assert.Contains((number + "@mailapp.example").ToUpper(), welcome);

            device.Run("tap tvStartAction");
            string tour = "";
            for (int i = 0; i < 7 && !tour.Contains("#action_finish"); i++)
                tour = device.Run("tap action_right");
            var home = device.Run("tap action_finish");
            for (int i = 0; i < 20 && !home.Contains("Fragment_Home"); i++)
            {
                Thread.Sleep(500);
                home = device.Run("screen");
            }
            Assert.Contains("fragments: Fragment_Home", home);
            Assert.Contains("tab=\"Home\" [selected]", home);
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
