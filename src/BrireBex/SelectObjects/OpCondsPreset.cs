namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A standard rating condition set, in SI (°C, K, bar absolute).
    /// </summary>
    public class OpCondsPreset
    {
        public double EvaporatingTemperature { get; init; }

        /// <summary>Used when CondensingPressure is 0.</summary>
        public double CondensingTemperature { get; init; }

        /// <summary>A gas cooler pressure for transcritical CO2 sets; 0 when the condensing temperature drives.</summary>
        public double CondensingPressure { get; init; }

        public bool UseSGR { get; init; }

        /// <summary>The suction gas return temperature when UseSGR is set, the superheat otherwise.</summary>
        public double SuctionGas { get; init; }

        public double Subcooling { get; init; }

        public double CoolGasTemperature { get; init; }

        public double Ambient { get; init; }
    }
}
