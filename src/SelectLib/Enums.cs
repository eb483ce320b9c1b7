namespace SelectLib
{
    /// <summary>
    /// Types of outputs request from API.
    /// </summary>
    internal enum RequiredOutput
    {
        /// <summary>
        /// Values 0 to 4 match the requiredOutput codes documented on GetTable and
        /// GetPolynomialCoefficients. Keep them aligned.
        /// </summary>
        Capacity = 0,
        Power = 1,
        Current = 2,
        MassFlow = 3,
        HeatRejection = 4,
        Error = 5,
        CondensingTemp = 6
    }

    /// <summary>
    /// Types of technical data category.
    /// </summary>
    internal enum TechDataCategory
    {
        Mechanical = 0,
        Electrical = 1
    }

    /// <summary>
    /// Define the frequency unit as hertz, RPM
    /// </summary>
    internal enum SpeedUnit
    {
        SpeedUnitHz = 0,
        SpeedUnitRpm = 1
    }
}
