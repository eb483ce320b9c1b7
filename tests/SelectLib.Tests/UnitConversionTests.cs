/*
 * Checks the static UnitConversions helpers: ConvertToSI followed by ConvertFromSI must give back
 * its input for every parameter listed here in each of the three unit systems, and ConvertFromSI
 * must produce known values for sample quantities.
 */
using BrireBex.SelectObjects;
using Xunit;

namespace SelectLib.Tests
{
    public class UnitConversionTests
    {
        /// <summary>
        /// 18 parameters × 3 unit systems give 54 cases; each case runs five values including
        /// negatives, zero and 1500, so offsets as well as factors are checked.
        /// </summary>
        public static TheoryData<Params, MeasurementUnits> RoundTrips()
        {
            var data = new TheoryData<Params, MeasurementUnits>();
            Params[] used =
            {
                Params.Temperature, Params.CondTemp, Params.TsiDew, Params.LiquidTemp, Params.TempDiff,
                Params.EvapPressure, Params.DischAbsPressure, Params.IntermediatePressure,
                Params.Capacity, Params.Power, Params.Current, Params.HeatRejection, Params.HeatingCapacity,
                Params.LoadRatio, Params.MassFlow, Params.InjectionMassFlow, Params.Displacement, Params.ErrorCode
            };
            foreach (MeasurementUnits units in new[] { MeasurementUnits.SI, MeasurementUnits.Imperial, MeasurementUnits.KCal })
            {
                foreach (Params p in used)
                {
                    data.Add(p, units);
                }
            }
            return data;
        }

        [Theory]
        [MemberData(nameof(RoundTrips))]
        public void FromSIInvertsToSI(Params param, MeasurementUnits units)
        {
            foreach (double x in new[] { -40.0, -6.3, 0.0, 12.345, 1500.0 })
            {
                double back = UnitConversions.ConvertFromSI(UnitConversions.ConvertToSI(x, param, units), param, units);
                // The int argument is a precision of nine decimal places.
                Assert.Equal(x, back, 9);
            }
        }

        /// <summary>
        /// Temperatures convert with an offset (0 °C is 32 °F, -40 is the same on both scales) but
        /// a temperature difference only by the 1.8 factor; KCal keeps °C, mass flow scales by 3.6
        /// in KCal, current is unchanged, and the last argument is the precision in decimal places.
        /// </summary>
        [Theory]
        [InlineData(0.0, Params.Temperature, MeasurementUnits.Imperial, 32.0, 6)]
        [InlineData(-40.0, Params.CondTemp, MeasurementUnits.Imperial, -40.0, 6)]
        [InlineData(10.0, Params.TempDiff, MeasurementUnits.Imperial, 18.0, 6)]
        [InlineData(1.0, Params.EvapPressure, MeasurementUnits.Imperial, 14.5038, 4)]
        [InlineData(1.0, Params.Capacity, MeasurementUnits.Imperial, 3412.14, 2)]
        [InlineData(1.0, Params.Capacity, MeasurementUnits.KCal, 859.845, 3)]
        [InlineData(1.0, Params.MassFlow, MeasurementUnits.KCal, 3.6, 6)]
        [InlineData(1.0, Params.MassFlow, MeasurementUnits.Imperial, 7.93664, 5)]
        [InlineData(-10.0, Params.Temperature, MeasurementUnits.KCal, -10.0, 6)]
        [InlineData(5.0, Params.Current, MeasurementUnits.Imperial, 5.0, 6)]
        public void KnownValues(double si, Params param, MeasurementUnits units, double expected, int precision)
        {
            Assert.Equal(expected, UnitConversions.ConvertFromSI(si, param, units), precision);
        }
    }
}
