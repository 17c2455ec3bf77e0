namespace Shared.Sydero
{
    /// <summary>
    /// The database path of each account; null means the account is skipped.
    /// </summary>
    public class AccountPathHolder
    {
        public string Gmail { get; set; }

        public string Hotmail { get; set; }

        public string Wondermail { get; set; }

        /// <summary>
        /// Old name of Wondermail.
        /// </summary>
        public string Galvevel { get => Wondermail; set => Wondermail = value; }
    }
}
