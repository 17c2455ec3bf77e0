/*
 * Pair of number and keyword strings with no persistence attributes.
 */
namespace Shared.Sydero
{
    public class SmsSubLink
    {
        public string Number { get; set; }
        public string Keyword { get; set; }
    }
}
