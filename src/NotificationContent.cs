namespace Shared.Sydero
{
    /// <summary>
    /// The "payload" of a push message (JSON names).
    /// </summary>
    public class NotificationContent
    {
        public string type { get; set; }

        public string url { get; set; }

        public string link { get; set; }

        public string title { get; set; }

        public string message { get; set; }
    }
}
