namespace Shared.Sydero
{
    /// <summary>
    /// One field taken from an SMS: its label, the text found and its field id (SFCHelper).
    /// </summary>
    public class BusinessMessageDisplay
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public int Hid { get; set; }
    }
}
