namespace Shared.Sydero
{
    /// <summary>
    /// The values of StatusScreen.Layout; int constants, so they serve as case labels.
    /// </summary>
    public class StatusScreenEnum
    {
        public const int None = 0;
        public const int Empty = 1;
    }
}
