namespace Shared.Sydero
{
    /// <summary>
    /// An element of SpecialServiceHelper.GetFileItems.
    /// </summary>
    public class FileTable
    {
    }
}
