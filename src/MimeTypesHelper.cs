using MimeKit;

namespace Shared.Sydero
{
    public static class MimeTypesHelper
    {
        /// <summary>
        /// The media type and subtype for a file extension (".pdf" gives {"application", "pdf"}).
        /// </summary>
        public static string[] GetMimeTypeArray(string extension)
        {
            var type = MimeTypes.GetMimeType("file" + (extension ?? string.Empty));
            var parts = type.Split('/');
            return parts.Length == 2 ? parts : new[] { "application", "octet-stream" };
        }
    }
}
