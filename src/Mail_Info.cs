namespace Shared.Sydero
{
    /// <summary>
    /// The mail domain of an address and the post office its mailbox logs in at
    /// ("&lt;local part&gt;@&lt;Mail_PostOffice_Name&gt;").
    /// </summary>
    public class Mail_Info
    {
        public string Mail_Domain { get; set; }

        public string Mail_PostOffice_Name { get; set; }
    }
}
