namespace Shared.Sydero
{
    /// <summary>
    /// One bank-statement line taken from an SMS.
    /// </summary>
    public class SMSStatement
    {
        public string Title { get; set; }

        public string Amount { get; set; }

        public string Date { get; set; }

        public StatementType Type { get; set; }

        /// <summary>
        /// The SMS text.
        /// </summary>
        public string Full { get; set; }
    }
}
