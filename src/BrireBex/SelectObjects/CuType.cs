namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Normal 0 and CO2 1 match CondUnitType; Normal_SystemCharge (2) and Cascade (3) have no
    /// counterpart there.
    /// </summary>
    internal enum CuType
    {
        Normal,
        CO2,
        Normal_SystemCharge,
        Cascade
    }
}
