/*
 * Rounds doubles with midpoints going away from zero, either to a given number of decimals or to
 * the count tied to a Params value. KRound picks that count through Decimals and passes it to
 * ToRoundedDouble, and ToRoundedString rounds the same way before formatting.
 */
using System;
using System.Globalization;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Rounding of results for output. Midpoints round away from zero.
    /// </summary>
    public static class Rounding
    {
        /// <summary>
        /// Rounds with the number of decimals for that parameter: temperatures 1, pressures 2,
        /// capacities and powers 3, currents, mass flows and displacements 2, error codes 0.
        /// </summary>
        public static double KRound(this double value, Params param)
        {
            return value.ToRoundedDouble(Decimals(param));
        }

        public static double ToRoundedDouble(this double value, int decimals)
        {
            // Away-from-zero rounding turns 2.5 into 3 and -2.5 into -3, where the default
            // banker's rounding would give 2 and -2.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        public static string ToRoundedString(this double value, int decimals, string decimalSeparator)
        {
            // Rounding before the fixed-point format keeps the midpoint rule, and F pads to
            // exactly that many digits: 1.5 with 2 decimals gives "1.50", then "1,50" for a comma
            // separator.
            string text = value.ToRoundedDouble(decimals).ToString("F" + decimals, CultureInfo.InvariantCulture);
            return text.Replace(".", decimalSeparator);
        }

        static int Decimals(Params param)
        {
            switch (param)
            {
                case Params.ErrorCode:
                    return 0;
                case Params.Temperature:
                case Params.CondTemp:
                case Params.DischargeTemp:
                case Params.LiquidTemp:
                case Params.TsiDew:
                case Params.TsiBubble:
                case Params.CoolGasTemp:
                case Params.TempDiff:
                case Params.Subcooling:
                case Params.CompressorSuperheat:
                    return 1;
                case Params.Capacity:
                case Params.Power:
                case Params.FanPower:
                case Params.HeatRejection:
                case Params.HeatingCapacity:
                case Params.SubcoolerCapacity:
                case Params.LoadRatio:
                    return 3;
                default:
                    return 2;
            }
        }
    }
}
