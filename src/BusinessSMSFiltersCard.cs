namespace Shared.Sydero
{
    public class BusinessSMSFiltersCard
    {
    }
}
