using System;
using System.IO;
using MailKit.Net.Smtp;
using MimeKit;
using Newtonsoft.Json.Linq;
using Shared.Sydero;
using Shared.Sydero.Android;
using Shared.Sydero.Android.Utilities;

namespace Tests
{
    /// <summary>
    /// Accounts and mail on the services that stubs/start runs: a number registered through the
    /// app's own backend calls, stored in a device data folder, and mail delivered over SMTP.
    /// </summary>
    public static partial class Accounts
    {
        static readonly Random random = new Random();

        public static string StateDir
        {
            get { return Environment.GetEnvironmentVariable("WONDERMAIL_STUBS_STATE") ?? "/var/lib/wondermail-stubs"; }
        }

        public static string NewNumber()
        {
            lock (random) return "9" + random.Next(100000000, 999999999);
        }

        /// <summary>The code the backend issued for the number, as the phone would get it by SMS.</summary>
        public static string Otp(string number)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(StateDir, "backend.json")));
            return (string)data["Otps"][number]["Code"];
        }

        /// <summary>Registers a new number the way the sign-in does and returns its login.</summary>
        public static UserLogin Register(string name)
        {
            var number = NewNumber();
            var email = AppConfig.AddDefaultDomain(number);
            var ouser = OTPHelper.Send_OtpFunction(new HockeyIHelper(), number);
            var info = AppConfig.Get_Mail_Info(email);
            var data = UserTasks.AddUser(new UserReg
            {
                Domain = info.Mail_Domain,
                PostOffice = info.Mail_PostOffice_Name,
                Language = LanguageConstants.Language_English,
                User = new RegisterUser { id = email, Email = email, Name = name, Number = number, Password = number, Token = ouser.OTP, CountryCode = "+91", Domain = info.Mail_Domain, IsActive = true, Random = string.Empty, Status = 2 }
            }, new HockeyIHelper());
            return new UserLogin { Email = email, Name = name, Phone = number, Password = data.Password, Is_Current = true, Token = ouser.OTP };
        }

        /// <summary>A device data folder in which the login is the signed-in account.</summary>
        public static string DataDirWith(UserLogin login)
        {
            var dir = DeviceSession.NewDataDir();
            StandIn.DeviceState.DataDir = dir;
            var path = Folder.DataBasePath_Accounts_User();
            Folder.CreateDirectory(path);
            var sqlite = new MailSqlite();
            sqlite.CreateTable_UserLogin(path);
            sqlite.InsertUpdateSingle_UserLogin(login, path);
            Folder.Init_DB_UserSpecific(login.Email);
            return dir;
        }

        /// <summary>Delivers a mail to the address through the mail server.</summary>
        public static void Deliver(string to, string subject, string text, string html = null, string attachmentName = null, byte[] attachment = null)
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress("Sender", "news@mailapp.example"));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = subject;
            var body = new BodyBuilder { TextBody = text, HtmlBody = html };
            if (attachmentName != null)
                body.Attachments.Add(attachmentName, attachment);
            message.Body = body.ToMessageBody();
            using (var client = new SmtpClient())
            {
                client.Connect("smtp.mailapp.example", 25, MailKit.Security.SecureSocketOptions.StartTls);
                client.Send(message);
                client.Disconnect(true);
            }
        }
    }
}
