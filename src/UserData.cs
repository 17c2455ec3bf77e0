namespace Shared.Sydero
{
    /// <summary>
    /// The backend's reply to a registration: the mailbox password, and whether the user is new.
    /// </summary>
    public class UserData
    {
        public string Password { get; set; }

        public bool IsNew { get; set; }
    }
}
