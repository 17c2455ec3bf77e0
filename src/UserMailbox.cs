namespace Shared.Sydero
{
    public class UserMailbox
    {
        public string Mailbox_Name { get; set; }

        public string Mailbox_Password { get; set; }
    }
}
