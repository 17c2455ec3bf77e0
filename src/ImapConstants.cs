/*
 * Defines the folder names used for standard mailbox folders, plus one more string key, as public
 * constants.
 */
namespace Shared.Sydero
{
    public class ImapConstants
    {
        public const string Folder_Calendar = "Calendar";

        public const string Folder_Contacts = "Contacts";

        public const string Folder_Deleted_Items = "Deleted Items";

        public const string Folder_Drafts = "Drafts";

        public const string Folder_Inbox = "Inbox";

        /// <summary>
        /// Names keep their spaces and hyphens, so lookups must use these exact strings.
        /// </summary>
        public const string Folder_Junk_E_mail = "Junk E-mail";

        public const string Folder_Sent_Items = "Sent Items";

        public const string Folder_Tasks = "Tasks";

        public const string FolderName = "FolderName";
    }
}
