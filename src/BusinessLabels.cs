namespace Shared.Sydero
{
    /// <summary>
    /// Maps an SMS sender keyword (Address) to a business (Title holds its OrgId).
    /// </summary>
    public class BusinessLabels
    {
        public string Title { get; set; }

        public string Logo { get; set; }

        public string Address { get; set; }
    }
}
