namespace Shared.Sydero
{
    public class SIcon
    {
        /// <summary>
        /// A drawable id.
        /// </summary>
        public int Icon { get; set; }

        public string Title { get; set; }
    }
}
