namespace Shared.Sydero
{
    /// <summary>
    /// One page of the status pager: a GreetingCard (Id, Image, Title, SubTitle) with its
    /// layout (StatusScreenEnum).
    /// </summary>
    public class StatusScreen : GreetingCard
    {
        public int Layout { get; set; }
    }
}
