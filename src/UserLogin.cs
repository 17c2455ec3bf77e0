using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One account in the accounts database. Rows are matched by Email.
    /// </summary>
    public class UserLogin
    {
        [PrimaryKey]
        public string Email { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The mailbox password; for Gmail a fresh access token after GmailConfig.GetGmailUser.
        /// </summary>
        public string Password { get; set; }

        public string Phone { get; set; }

        public bool Is_Current { get; set; }

        /// <summary>
        /// The PIN for the own account, the Google refresh token for Gmail, empty for Outlook.
        /// </summary>
        public string Token { get; set; }
    }
}
