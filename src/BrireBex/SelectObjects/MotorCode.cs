using System;
using System.Globalization;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A motor code from motcod5.DWM: the code, its nominal voltage text (value), the supply
    /// description, the start and direct-on-line connections, the power factor, the number
    /// of poles and whether the motor is synchronous.
    /// </summary>
    public class MotorCode
    {
        public MotorCode(int index, string code, string value, string description, string connect, string online, double powFat, int noPoles, bool sync)
        {
            this.index = index;
            name = code;
            this.value = value;
            this.description = description;
            this.connect = connect;
            this.online = online;
            this.powFat = powFat;
            this.noPoles = noPoles;
            isSync = sync;
        }

        public int index { get; }

        public string name { get; }

        public string value { get; }

        public string description { get; }

        public string connect { get; }

        public string online { get; }

        public double powFat { get; }

        public int noPoles { get; }

        public int polePairs => noPoles / 2;

        public bool isSync { get; }

        /// <summary>
        /// Current relative to the model's native motor code at the same shaft power: the current
        /// goes as 1 / (voltage * power factor * sqrt(3) for three phases). Without a native code or
        /// a nominal voltage on either code the factor is 1.
        /// </summary>
        public double currentFactor(MotorCode nativeMotorCode)
        {
            double own = voltAmpsPerAmp();
            double native = nativeMotorCode?.voltAmpsPerAmp() ?? 0;
            return own > 0 && native > 0 ? native / own : 1;
        }

        /// <summary>
        /// Power per ampere of current: voltage (value) times power factor, times sqrt(3) when the
        /// description names three phases ("380-420V/3/50Hz"); 0 without a voltage.
        /// </summary>
        private double voltAmpsPerAmp()
        {
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double volts))
            {
                return 0;
            }
            string[] parts = description?.Split('/') ?? new string[0];
            bool threePhase = parts.Length > 1 && parts[1].Trim() == "3";
            return volts * (powFat > 0 ? powFat : 1) * (threePhase ? Math.Sqrt(3) : 1);
        }

        public override string ToString() => name;
    }
}
