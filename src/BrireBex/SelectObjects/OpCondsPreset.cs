namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A standard rating condition set, in SI (°C, K, bar absolute).
    /// </summary>
    public class OpCondsPreset
    {
        public double EvaporatingTemperature { get; set; }

        /// <summary>Used when CondensingPressure is 0.</summary>
        public double CondensingTemperature { get; set; }

        /// <summary>A gas cooler pressure for transcritical CO2 sets; 0 when the condensing temperature drives.</summary>
        public double CondensingPressure { get; set; }

        public bool UseSGR { get; set; }

        /// <summary>The suction gas return temperature when UseSGR is set, the superheat otherwise.</summary>
        public double SuctionGas { get; set; }

        public double Subcooling { get; set; }

        public double CoolGasTemperature { get; set; }

        public double Ambient { get; set; }
    }
}
