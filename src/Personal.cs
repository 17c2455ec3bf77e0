namespace Shared.Sydero
{
    /// <summary>
    /// One contact's latest SMS.
    /// </summary>
    public class Personal
    {
        public string Title { get; set; }

        public string Uid { get; set; }

        public string Address { get; set; }

        public string Photo { get; set; }

        public string Body { get; set; }

        public string Date { get; set; }
    }
}
