namespace Shared.Sydero
{
    /// <summary>
    /// An element of SpecialServiceHelper.GetDataItems.
    /// </summary>
    public class DataTable
    {
    }
}
