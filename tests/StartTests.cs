using System.IO;
using Shared.Sydero;
using Shared.Sydero.Android;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshInstallStartsOnTheSignInTerms()
        {
            using var device = new DeviceSession();
            Assert.Contains("[MainActivity] fragments: Fragment_Login", device.StartScreen);
            Assert.Contains("Terms and Conditions", device.StartScreen);
            Assert.DoesNotContain("#tabs", device.StartScreen);

            var language = device.Run("tap action_privacyscreen");
            Assert.Contains("Select Language", language);

            Assert.Contains("(no activity: the app is closed)", device.Run("back"));
        }

        [Fact]
        public void StoredAccountStartsOnHomeWithItsTabs()
        {
            var data = DeviceSession.NewDataDir();
            StandIn.DeviceState.DataDir = data;
            var path = Folder.DataBasePath_Accounts_User();
            Folder.CreateDirectory(path);
            var sqlite = new MailSqlite();
            sqlite.CreateTable_UserLogin(path);
            sqlite.InsertUpdateSingle_UserLogin(new UserLogin { Email = "9876543210@mailapp.example", Name = "Asha Rao", Password = "pw", Is_Current = true }, path);

            using var device = new DeviceSession(data);
            Assert.Contains("fragments: Fragment_Home", device.StartScreen);
            Assert.Contains("tab=\"Home\" [selected]", device.StartScreen);
            Assert.Contains("tab=\"Dashboard\"", device.StartScreen);
            Assert.Contains("tab=\"MySMS\"", device.StartScreen);
            Assert.DoesNotContain("Fragment_Login", device.StartScreen);
        }
    }
}
