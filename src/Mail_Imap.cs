namespace Shared.Sydero
{
    public class Mail_Imap
    {
        public string Mail_Imap_Host { get; set; }

        public int Mail_Imap_Port { get; set; }

        public bool Mail_Imap_UseSSl { get; set; }
    }
}
