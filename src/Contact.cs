namespace Shared.Sydero
{
    /// <summary>
    /// A device contact in the accounts database (table "Contact"). Id, Name, Email and Type come
    /// from ContactCard.
    /// </summary>
    public class Contact : ContactCard
    {
        public string Number { get; set; }

        public string Photo_Path { get; set; }

        /// <summary>
        /// Rows imported from the device; deleted before a re-import.
        /// </summary>
        public bool AlreadyExist { get; set; }
    }
}
