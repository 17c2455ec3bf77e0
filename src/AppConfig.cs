using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero
{
    /// <summary>
    /// Mail domains, mail servers and backend addresses. Domain entries are lower case and match
    /// any address that contains them.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// The app's own mail domain: every own account is "&lt;mobile number&gt;@" this domain.
        /// </summary>
        public const string DefaultDomain = "mailapp.example";

        const string OwnImapHost = "imap.mailapp.example";
        const string OwnSmtpHost = "smtp.mailapp.example";
        const string BackendUrl = "https://s.mailhost.example/w-app-backend/api/";

        public static string[] GmailDomains = { "gmail.com", "googlemail.com" };

        public static string[] OutlookDomains = { "outlook.com", "hotmail.com", "live.com", "msn.com" };

        public static string[] WondermailDomains = { DefaultDomain };

        /// <summary>
        /// Old name of WondermailDomains.
        /// </summary>
        public static string[] GalvevelDomains { get { return WondermailDomains; } }

        /// <summary>
        /// Senders (lower case) whose mails get the rating buttons.
        /// </summary>
        public static IEnumerable<string> FabIds = new[] { "feedback@" + DefaultDomain, "support@" + DefaultDomain };

        public static string AddDefaultDomain(string number)
        {
            return number + "@" + DefaultDomain;
        }

        /// <summary>
        /// The part after '@' in lower case; text without '@' comes back as it is.
        /// </summary>
        public static string GetDomain(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            int at = input.LastIndexOf('@');
            return at >= 0 ? input.Substring(at + 1).Trim().TrimEnd('>').ToLower() : input;
        }

        public static Domains GetDomainType(string account)
        {
            var email = (account ?? string.Empty).ToLower();
            if (GmailDomains.Any(x => email.Contains(x)))
                return Domains.GMAIL;
            if (OutlookDomains.Any(x => email.Contains(x)))
                return Domains.OUTLOOK;
            return Domains.WDMAIL;
        }

        /// <summary>
        /// Gmail and Outlook mailboxes log in as the address itself; own accounts at the own
        /// domain's post office.
        /// </summary>
        public static Mail_Info Get_Mail_Info(string email)
        {
            switch (GetDomainType(email))
            {
                case Domains.GMAIL:
                case Domains.OUTLOOK:
                    var domain = GetDomain(email);
                    return new Mail_Info { Mail_Domain = domain, Mail_PostOffice_Name = domain };
                default:
                    return new Mail_Info { Mail_Domain = DefaultDomain, Mail_PostOffice_Name = DefaultDomain };
            }
        }

        public static Mail_Imap Get_Mail_Imap(string email)
        {
            switch (GetDomainType(email))
            {
                case Domains.GMAIL:
                    return new Mail_Imap { Mail_Imap_Host = "imap.gmail.com", Mail_Imap_Port = 993, Mail_Imap_UseSSl = true };
                case Domains.OUTLOOK:
                    return new Mail_Imap { Mail_Imap_Host = "outlook.office365.com", Mail_Imap_Port = 993, Mail_Imap_UseSSl = true };
                default:
                    return new Mail_Imap { Mail_Imap_Host = OwnImapHost, Mail_Imap_Port = 993, Mail_Imap_UseSSl = true };
            }
        }

        /// <summary>
        /// Port 465 is TLS from the start; 587 and 25 upgrade with STARTTLS when offered.
        /// </summary>
        public static Mail_Smtp Get_Mail_Smtp(string email)
        {
            switch (GetDomainType(email))
            {
                case Domains.GMAIL:
                    return new Mail_Smtp { Mail_SMTP_Host = "smtp.gmail.com", Mail_SMTP_Port = 465, Mail_SMTP_UseSSl = true };
                case Domains.OUTLOOK:
                    return new Mail_Smtp { Mail_SMTP_Host = "smtp.office365.com", Mail_SMTP_Port = 587, Mail_SMTP_UseSSl = false };
                default:
                    return new Mail_Smtp { Mail_SMTP_Host = OwnSmtpHost, Mail_SMTP_Port = 25, Mail_SMTP_UseSSl = false };
            }
        }

        public static User_Urls Get_User_Urls(string email)
        {
            var user = Uri.EscapeDataString(email ?? string.Empty);
            return new User_Urls
            {
                Register = BackendUrl + "users/register",
                UpdatePin = BackendUrl + "users/" + user + "/pin",
                UpdateName = BackendUrl + "users/" + user + "/name",
                Businesses = BackendUrl + "businesses",
                Links = BackendUrl + "links"
            };
        }

        public static string GetSendOtpUrl(string number)
        {
            return BackendUrl + "otp/" + Uri.EscapeDataString(number ?? string.Empty);
        }

        /// <summary>
        /// TS is for mail with a recipient at the own domain, FUNCTION for all other mail.
        /// </summary>
        public static string GetSendFunctionUrl(EmailType type)
        {
            return type == EmailType.TS ? BackendUrl + "mail/send/ts" : BackendUrl + "mail/send/function";
        }
    }
}
