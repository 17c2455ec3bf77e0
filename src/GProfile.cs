namespace Shared.Sydero
{
    /// <summary>
    /// Google's user profile (JSON names).
    /// </summary>
    public class GProfile
    {
        public string email { get; set; }

        public string name { get; set; }
    }
}
