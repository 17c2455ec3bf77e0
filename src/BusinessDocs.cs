namespace Shared.Sydero
{
    /// <summary>
    /// An attachment of a business mail, with the mail's subject.
    /// </summary>
    public class BusinessDocs : MailAttachments
    {
        public string Subject { get; set; }
    }
}
