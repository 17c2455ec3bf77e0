namespace Shared.Sydero
{
    /// <summary>
    /// Field ids of a bank card's values, the same numbers as SFCHelper.Bank_Name and
    /// SFCHelper.Bank_Account.
    /// </summary>
    public enum ItemType
    {
        BNK = 1,
        VAC = 2
    }
}
