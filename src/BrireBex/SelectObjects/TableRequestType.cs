namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Indexes of the legacy requiredOutput flags; 5 is the error-code slot.
    /// </summary>
    internal enum TableRequestType
    {
        Capacity = 0,
        Power = 1,
        Current = 2,
        MassFlow = 3,
        HeatRejection = 4,
        CondTemp = 6
    }
}
