namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Stored as MusselEviSetupOptions: Standard is the economizer heat exchanger, TemperatureBalanced
    /// the flash tank.
    /// </summary>
    internal enum VapourInjectionSetup
    {
        Standard = 0,
        TemperatureBalanced = 1
    }
}
