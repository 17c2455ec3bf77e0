/*
 * Holds process-wide mutable state for the signed-in mail session: the primary address and login,
 * optional linked Gmail and Outlook accounts, offline-send drafts, the selected business and the
 * home mail list. Every member is static with a public setter, so any caller can replace it, and
 * nothing here initializes it.
 */
using System.Collections.Generic;
using MimeKit;

namespace Shared.Sydero
{
    public static class Mail
    {
        public static MailboxAddress CurrentUser { get; set; }
        public static MailboxAddress CurrentUser_Gmail { get; set; }
        public static MailboxAddress CurrentUser_Outlook { get; set; }
        public static UserLogin CurrentUserLogin { get; set; }
        public static UserLogin CurrentUserLogin_Gmail { get; set; }
        public static UserLogin CurrentUserLogin_Outlook { get; set; }

        public static OfflineSend CurrentMessage_OfflineSend { get; set; }
        public static OfflineSend ReplyMessage_OfflineSend { get; set; }
        public static OfflineSend ForwardMessage_OfflineSend { get; set; }
        public static OfflineSend SendMessage_OfflineSend { get; set; }

        public static BusinessMailWithCounts Current_Business { get; set; }

        public static List<SMailTable> Mails_Home_Top { get; set; }

        public static bool IsTestUser()
        {
            // A null CurrentUser returns false instead of throwing, and so does a null or empty
            // address; only an address beginning with "0000" counts.
            return CurrentUser != null && !string.IsNullOrEmpty(CurrentUser.Address) && CurrentUser.Address.StartsWith("0000");
        }

        /// <summary>
        /// Looks only at the linked accounts, so the primary CurrentUser does not affect the
        /// result.
        /// </summary>
        public static bool HasLinkedOtherAccount() { return CurrentUser_Gmail != null || CurrentUser_Outlook != null; }
    }
}
