namespace Shared.Sydero
{
    public enum EmailBoxType
    {
        wondermail,
        gmail,
        hotmail
    }
}
