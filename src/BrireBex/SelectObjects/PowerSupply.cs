using System.Globalization;
using System.Text.RegularExpressions;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A power supply from envtype5.DWM. Its name reads "&lt;voltage&gt;V/&lt;phases&gt;/&lt;frequency&gt;Hz",
    /// e.g. "400V/3/50Hz", and gives the nominal voltage and the phases.
    /// </summary>
    public class PowerSupply
    {
        public PowerSupply(string name, int code, int maxFrequency, int nominalFrequency, int type)
        {
            this.name = name;
            index = code;
            this.maxFrequency = maxFrequency;
            frequency = nominalFrequency;
            this.type = type;
            Match voltage = Regex.Match(name, @"(\d+(?:\.\d+)?)\s*V");
            nominalVoltage = voltage.Success ? double.Parse(voltage.Groups[1].Value, CultureInfo.InvariantCulture) : 0.0;
            Match phase = Regex.Match(name, @"/\s*(\d+)\s*/");
            phases = phase.Success ? int.Parse(phase.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
        }

        public string name { get; }

        public int index { get; }

        /// <summary>
        /// Nominal frequency in Hz.
        /// </summary>
        public int frequency { get; }

        public int maxFrequency { get; }

        public int type { get; }

        public int phases { get; }

        public double nominalVoltage { get; }

        public override string ToString() => name;
    }
}
