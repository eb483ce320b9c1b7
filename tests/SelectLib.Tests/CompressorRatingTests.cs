/*
 * Rates compressors from the sample catalogue through SelectApi's IAPI. Activate sets SI units,
 * picks a compressor and writes the operating conditions, and each later assignment to OpConds
 * changes what Data reads next. Tests compare those values with fixed numbers, with ratios built
 * from the Refrigerant property functions, and with legacy KCRate calls given the same point as
 * arguments. Negative ErrorStatus codes make a rating invalid, while positive ones are warnings.
 * The collection attribute keeps these tests from running in parallel with the rest of the
 * SelectApi collection.
 */
using BrireBex.SelectObjects;
using FileReader.Concrete;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Compressor ratings at the operating point through SelectApi (as a COM client) and the legacy
    /// KCRate, against the sample catalogue's polynomials (shared notes: catalogue.md).
    /// </summary>
    [Collection("SelectApi")]
    public class CompressorRatingTests
    {
        private readonly SelectApi _select = new SelectApi();

        private IAPI Api => _select.Api;

        private IModelData Data => Api.ActiveCompressor.Data;

        /// <summary>
        /// Units are set first so the values that follow are read as SI. UseCondTemp set to true
        /// makes the condensing side a temperature rather than a pressure.
        /// </summary>
        private void Activate(int id, double evap, double cond, double superheat = 10.0)
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCompressorById(id);
            Api.OpConds.UseSGR = false;
            Api.OpConds.SuctionSuperheat = superheat;
            Api.OpConds.EvaporatingTemperature = evap;
            Api.OpConds.UseCondTemp = true;
            Api.OpConds.CondensingTemperature = cond;
        }

        /// <summary>
        /// Passes when actual lies within the tolerance on either side, with both bounds included.
        /// </summary>
        private static void Near(double expected, double actual, double tolerance = 0.01) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

        [Fact]
        public void FixedSpeedRatingsFollowThePolynomialsAtTwoPoints()
        {
            Activate(1, -10, 45);
            Assert.Equal(0, Api.ActiveCompressor.ErrorStatus);
            Near(8.88, Data.Capacity);
            Near(4.32, Data.Power);
            Near(6.92, Data.Current);
            Near(86.6, Data.MassFlow, 0.05);
            // Heat rejection is capacity plus power to within 0.002, e.g. 8.88 + 4.32 = 13.20.
            Near(Data.Capacity + Data.Power, Data.HeatRejection, 0.002);
            Assert.Equal(17.0, Data.Displacement);

            // The new conditions take effect on the next read of Data, without activating the
            // compressor again.
            Api.OpConds.EvaporatingTemperature = 5;
            Api.OpConds.CondensingTemperature = 50;
            Near(15.23, Data.Capacity);
            Near(5.24, Data.Power);
            Near(141.0, Data.MassFlow, 0.05);

            string name = "";
            double cap = 0, pel = 0, i = 0, mf = 0, hr = 0, hc = 0;
            // Error starts at 1, so the asserted 0 shows that the call wrote it. The empty name is
            // filled in from compressor id 1.
            short error = 1;
            _select.LegacyApi.KCRate.C_Rating(1, ref name, 0, 0, 5, 50, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref error);
            Assert.Equal((0, "SCF-170-404"), (error, name));
            // The legacy values must match the API rating at 5/50 exactly.
            Assert.Equal((Data.Capacity, Data.Power, Data.MassFlow), (cap, pel, mf));
        }

        [Fact]
        public void HigherSuperheatChangesMassFlowAndCapacityByTheSuctionGasProperties()
        {
            Activate(1, -10, 45);
            double mf10 = Data.MassFlow, cap10 = Data.Capacity;
            // Raising superheat from 10 to 25 K moves the suction gas from 0 to 15 °C at the
            // evaporating pressure pe.
            Api.OpConds.SuctionSuperheat = 25;
            Assert.Equal(0, Api.ActiveCompressor.ErrorStatus);

            Refrigerant r = SelectData.Instance.GetRefrigerantByDisplayName("R404A");
            double pe = r.p_t_D(-10), hLiquid = r.h_L(r.p1_t_B(r.p_t_D(45)));
            // density is the ratio of the v_V values at 0 and 15 °C, which is below 1, and it
            // scales the mass flow. Capacity also scales by the ratio of vapour-minus-liquid
            // enthalpy differences, with the liquid taken on the 45 °C condensing side.
            double density = r.v_V(0, pe) / r.v_V(15, pe);
            Near(mf10 * density, Data.MassFlow, 0.02);
            Near(cap10 * density * (r.h_V(15, pe) - hLiquid) / (r.h_V(0, pe) - hLiquid), Data.Capacity, 0.003);
            Assert.True(Data.MassFlow < mf10 && Data.Capacity > cap10);
        }

        [Theory]
        [InlineData(-35, 45, 10, -5)]    // left of the envelope
        [InlineData(-10, 62, 10, -5)]    // above it
        [InlineData(-10, 45, 2, -6)]     // below the minimum superheat
        [InlineData(-10, 45, 5, 16)]     // in the low-superheat risk zone: a warning
        [InlineData(-30, 45, 60, -21)]   // discharge temperature above the maximum
        public void LimitsOfTheDataGiveTheirCodes(double evap, double cond, double superheat, int expected)
        {
            Activate(1, evap, cond, superheat);
            Assert.Equal(expected, Api.ActiveCompressor.ErrorStatus);
            // Every case still has a positive capacity, so the rating is computed even outside the
            // limits. IsValid is true only for positive, warning codes.
            Assert.Equal(expected > 0, Api.ActiveCompressor.IsValid);
            Assert.True(Data.Capacity > 0);
        }

        [Fact]
        public void ImperialUnitsGiveTheSameRatingConverted()
        {
            Activate(1, -10, 45);
            double cap = Data.Capacity, mf = Data.MassFlow;
            Api.SetMeasurementUnits(_select.UNITS_IMPERIAL);
            // 14 °F, 113 °F and 18 °F are -10 °C, 45 °C and 10 K, the point rated in SI above, so
            // only the units of the results change.
            Api.OpConds.EvaporatingTemperature = 14;
            Api.OpConds.CondensingTemperature = 113;
            Api.OpConds.SuctionSuperheat = 18;
            Near(UnitConversions.ConvertFromSI(cap, Params.Capacity, MeasurementUnits.Imperial), Data.Capacity, 2.0);
            Near(UnitConversions.ConvertFromSI(mf, Params.MassFlow, MeasurementUnits.Imperial), Data.MassFlow, 0.05);
            Api.SetMeasurementUnits(_select.UNITS_SI);
        }

        [Fact]
        public void VariableSpeedRatesAtTwoSpeedsMatchesACapacityAndHasASpeedRange()
        {
            Activate(2, -10, 45);
            Near(3.31, Data.Capacity);
            double cap50 = Data.Capacity, pel50 = Data.Power;
            Api.OpConds.SpeedHz = 100;
            Near(2.044 * cap50, Data.Capacity);
            Near(2.207 * pel50, Data.Power);
            Assert.Equal((100.0, 20.0), (Data.RequiredSpeedHz, Data.Displacement));
            Api.OpConds.SpeedHz = 120;
            Assert.Equal(-23, Api.ActiveCompressor.ErrorStatus);

            Api.OpConds.SpeedHz = 50;
            // With a required capacity set, the speed is solved for. 5 is about 1.51 times the
            // 3.31 read before any speed was set, and the speed found lies between 70 and 80 Hz.
            Api.OpConds.RequiredCapacity = 5;
            Near(5.0, Data.Capacity, 0.002);
            Assert.InRange(Data.RequiredSpeedHz, 70, 80);
            Api.OpConds.RequiredCapacity = 0;

            // At -10/60 the outline holds from 40 Hz (55 °C at 30 Hz, 65 at 50) to 85.71 Hz (58 at 100).
            Api.OpConds.CondensingTemperature = 60;
            var range = Api.ActiveCompressor.SpeedRangeValidityForOpPoint;
            // Worked from the outline in the comment above: 55 + (f - 30) × 0.5 = 60 gives f = 40,
            // and 65 - (f - 50) × 7 / 50 = 60 gives f ≈ 85.71. Unit 0 marks Hz.
            Assert.Equal((40.0, 85.71, 0), (range.Min, range.Max, range.Unit));
            // The same point in Imperial units.
            Api.SetMeasurementUnits(_select.UNITS_IMPERIAL);
            Api.OpConds.EvaporatingTemperature = 14;
            // 140 °F is 60 °C, so the speed limits come out the same, still in Hz.
            Api.OpConds.CondensingTemperature = 140;
            Api.OpConds.SuctionSuperheat = 18;
            range = Api.ActiveCompressor.SpeedRangeValidityForOpPoint;
            Assert.Equal((40.0, 85.71), (range.Min, range.Max));
            Api.SetMeasurementUnits(_select.UNITS_SI);
        }

        [Fact]
        public void RpmSpeedDataTakeTheSpeedInHzAndGiveTheRangeInRpm()
        {
            // Compressor 21 is compressor 2 with its speeds in rpm of a 2-pole motor: 58 rpm per Hz.
            Activate(21, -10, 45);
            Api.OpConds.SpeedHz = 100;
            // 6.77 is compressor 2's 3.31 × 2.044 at 100 Hz, so the rpm data rate the same way
            // once the speed is given in Hz.
            Near(6.77, Data.Capacity);
            Assert.Equal((100.0, 20.0), (Data.RequiredSpeedHz, Data.Displacement));
            // Row 0 holds the condensing temperature in column 1, and column 0 holds the
            // evaporating temperature in row 1. GetTable with table 0 fills cell [1, 1], which
            // must equal the point rating.
            var table = new double[2, 2];
            table[1, 0] = 45;
            table[0, 1] = -10;
            Api.ActiveCompressor.GetTable(0, ref table);
            Assert.Equal(Data.Capacity, table[1, 1]);

            var points = new double[20, 2];
            short envIndex = 1;
            // The legacy outline for compressor 21 must have seven points, the second at 47.5 and
            // -22.5.
            _select.LegacyApi.KCRate.getEnvelope(21, null, 0, 0, 40f, ref envIndex, out _, out _, out _, out short count, ref points);
            Assert.Equal((7, 47.5, -22.5), (count, points[1, 0], points[1, 1]));

            // At -10/60 the outline holds from 40 Hz to 85.71 Hz.
            Api.OpConds.CondensingTemperature = 60;
            var range = Api.ActiveCompressor.SpeedRangeValidityForOpPoint;
            // Unit 1 marks rpm: 40 × 58 = 2320, and 85.71 × 58 ≈ 4971.
            Assert.Equal((2320.0, 4971.0, 1), (range.Min, range.Max, range.Unit));
        }

        [Fact]
        public void DigitalRatesAtItsLoads()
        {
            Activate(3, -10, 45);
            Near(6.27, Data.Capacity);
            Api.OpConds.PercentLoaded = 66;
            // 66 % gives about 0.66 × 6.27 = 4.14, and 50 % must land between 2.07 and that value.
            Near(4.14, Data.Capacity);
            Near(2.12, Data.Power);
            Api.OpConds.PercentLoaded = 50;
            Assert.InRange(Data.Capacity, 2.07, 4.14);
            Api.OpConds.PercentLoaded = 20;
            Assert.Equal(-25, Api.ActiveCompressor.ErrorStatus);
            Api.OpConds.PercentLoaded = 100;
        }

        [Fact]
        public void EviGivesTheEconomizerValues()
        {
            Activate(4, -25, 45);
            Near(6.66, Data.Capacity);
            Near(8.3, Data.EVIPerfIntermediateDewTemp, 0.05);
            Near(9.6, Data.EVIPerfInjectionMassflow, 0.05);
            Refrigerant r = SelectData.Instance.GetRefrigerantByDisplayName("R407F");
            // The intermediate pressure is what p_t_D gives at the intermediate dew temperature,
            // and the liquid leaves the economizer 5 K above that dew temperature.
            Near(r.p_t_D(Data.EVIPerfIntermediateDewTemp), Data.EVIPerfIntermediatePressure, 0.02);
            Near(Data.EVIPerfIntermediateDewTemp + 5, Data.EVIPerfLiquidTempAtOutlet, 0.1);
            // The economizer load is mass flow / 1000 times the liquid enthalpy drop from the 45
            // °C condensing side to the economizer outlet temperature.
            double load = Data.MassFlow / 1000 * (r.h_L(r.p1_t_B(r.p_t_D(45))) - r.h_L(Data.EVIPerfLiquidTempAtOutlet));
            Near(load, Data.EVIPerfEconomizerLoad, 0.01);

            string name = "";
            double cap = 0, pel = 0, i = 0, mf = 0, hr = 0, hc = 0, imf = 0, tsi = 0, psi = 0, eco = 0, lo = 0;
            short error = 1;
            _select.LegacyApi.KCRate.CVI_Rating(4, ref name, 0, 0, -25, 45, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref imf, ref tsi, ref psi, ref eco, ref lo, ref error);
            // The legacy EVI rating must give exactly the same capacity, injection flow and
            // economizer load.
            Assert.Equal((0, Data.Capacity, Data.EVIPerfInjectionMassflow, Data.EVIPerfEconomizerLoad), (error, cap, imf, eco));
        }

        [Fact]
        public void Co2RatesTranscriticalSubcriticalAndAtTheOptimisedPressure()
        {
            Activate(5, -10, 45);
            Api.OpConds.UseCondTemp = false;
            Api.OpConds.CondensingPressure = 90;
            Api.OpConds.CoolGasTemperature = 34.8;   // the rating outlet (90 - 3) / 2.5
            Near(10.12, Data.Capacity);
            Near(5.01, Data.Power);
            // 73.8 bar is CO2's critical pressure. The optimised value is reported, while the set
            // 90 bar stays in use.
            Assert.True(Data.OptimizedDischargePressure > 73.8);
            Assert.Equal(90.0, Api.OpConds.CondensingPressure);

            // 45 bar is below the critical pressure, so this point is subcritical, and it is rated
            // with no subcooling.
            Api.OpConds.CondensingPressure = 45;
            Api.OpConds.Subcooling = 0;
            Near(15.90, Data.Capacity);

            Api.OpConds.CoolGasTemperature = 35;
            Api.OpConds.CondensingPressure = 90;
            double copAt90 = Data.Capacity / Data.Power;
            // Turning optimisation on writes the optimised value back into CondensingPressure, to
            // two decimals. It also raises the capacity-to-power ratio above the ratio at 90 bar.
            Api.OpConds.UseOptimizedPressure = true;
            Assert.Equal(0, Api.ActiveCompressor.ErrorStatus);
            double optimised = Data.OptimizedDischargePressure;
            Assert.Equal(optimised, Api.OpConds.CondensingPressure, 2);
            Assert.True(Data.Capacity / Data.Power > copAt90);

            Api.OpConds.CoolGasTemperature = 20;   // subcritical: condensing just above 20 °C
            Assert.Equal(0, Api.ActiveCompressor.ErrorStatus);
            // With a 20 °C outlet, the optimum lies between 57 and 73.8 bar, and the liquid
            // temperature equals the outlet temperature.
            Assert.InRange(Data.OptimizedDischargePressure, 57, 73.8);
            Assert.Equal(20.0, Api.OpConds.LiquidTemperature, 6);
        }

        [Fact]
        public void NoActiveCompressorGivesMinus16()
        {
            // A new SelectApi has no active compressor, so it reports -16 and Data reads zero.
            Assert.Equal(-16, Api.ActiveCompressor.ErrorStatus);
            Assert.Equal(0.0, Data.Capacity);
        }

        [Fact]
        public void LegacyRatingOfAnUnknownProductGivesItsNotFoundCode()
        {
            var kc = _select.LegacyApi.KCRate;
            double cap = -1, pel = 0, i = 0, mf = 0, hr = 0, hc = 0;
            short error = 0;
            string name = "SCX-000";
            // Id 0 makes the call look up the model by name, and an unknown name gives
            // NoSuchModel.
            kc.C_Rating(0, ref name, 1, 45, -10, 45, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref error);
            Assert.Equal((short)ErrorCode.NoSuchModel, error);
            name = "SCF-170-404";
            kc.C_Rating(0, ref name, 99, 45, -10, 45, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref error);
            Assert.Equal((short)ErrorCode.NoSuchRefrigerant, error);
            // An unknown nonzero id fails even though the name is a known model.
            kc.C_Rating(999, ref name, 1, 45, -10, 45, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref error);
            Assert.Equal((short)ErrorCode.NoSuchModel, error);
            kc.C_Rating(1, ref name, 0, 0, -40, 45, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref error);
            // Outside the envelope, the legacy call returns -5 and leaves capacity at its starting
            // -1. The API, by contrast, still reports a capacity there.
            Assert.Equal((-5, -1.0), (error, cap));
        }
    }
}
