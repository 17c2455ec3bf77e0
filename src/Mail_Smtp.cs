namespace Shared.Sydero
{
    public class Mail_Smtp
    {
        public string Mail_SMTP_Host { get; set; }

        public int Mail_SMTP_Port { get; set; }

        public bool Mail_SMTP_UseSSl { get; set; }
    }
}
