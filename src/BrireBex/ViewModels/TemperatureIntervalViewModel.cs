namespace BrireBex.ViewModels
{
    /// <summary>
    /// One temperature bin of a location's year: the hours spent at TemperatureInterval (°C).
    /// </summary>
    internal class TemperatureIntervalViewModel
    {
        public int NumberOfHours { get; set; }

        public double TemperatureInterval { get; set; }
    }
}
