namespace Shared.Sydero
{
    /// <summary>
    /// Google's token reply (JSON names).
    /// </summary>
    public class Token
    {
        public string access_token { get; set; }

        public string refresh_token { get; set; }

        public int expires_in { get; set; }

        public string token_type { get; set; }
    }
}
