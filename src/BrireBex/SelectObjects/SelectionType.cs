namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Compressor and CondensingUnit match the COM product types 0 and 1. CoolLTOption matches
    /// ICondensingUnit.Type 2, the booster-compatible CO2 unit that also cools a low-temperature
    /// load.
    /// </summary>
    public enum SelectionType
    {
        Compressor = 0,
        CondensingUnit = 1,
        CoolLTOption = 2
    }
}
