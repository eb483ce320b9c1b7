using SelectLib;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Operating conditions and presets through SelectApi, in the caller's units.
    /// </summary>
    [Collection("SelectApi")]
    public class OperatingConditionsTests
    {
        private readonly SelectApi _select = new SelectApi();

        private IAPI Api => _select.Api;

        [Theory]
        [InlineData(0, -10.0, 45.0, 20.0)]
        [InlineData(1, 14.0, 113.0, 68.0)]
        [InlineData(2, -10.0, 45.0, 20.0)]
        public void EnPresetComesBackInTheCallersUnits(int units, double evap, double cond, double suctionGas)
        {
            Api.SetMeasurementUnits(units);
            Api.SetActiveCompressorByName("SCF-170-404", 1, 45, 1);
            Api.OpConds.SetToPreset(_select.COMPRESSOR, _select.CONDITIONS_EN_MT);
            IApiOpConditions op = Api.OpConds;
            Api.SetMeasurementUnits(_select.UNITS_SI);

            Assert.Equal(evap, op.EvaporatingTemperature, 6);
            Assert.Equal(cond, op.CondensingTemperature, 6);
            Assert.True(op.UseSGR && op.UseEvapTemp && op.UseCondTemp);
            Assert.Equal(suctionGas, op.SuctionGasReturn, 6);
        }

        [Fact]
        public void AhriAndCo2PresetsDifferFromEn()
        {
            Api.SetMeasurementUnits(_select.UNITS_IMPERIAL);
            Api.SetActiveCompressorByName("SCF-170-404", 1, 45, 1);
            Api.OpConds.SetToPreset(_select.COMPRESSOR, _select.CONDITIONS_AHRI_MT);
            Assert.Equal((20.0, 120.0), (Api.OpConds.EvaporatingTemperature, Api.OpConds.CondensingTemperature));

            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCompressorById(5);
            Api.OpConds.SetToPreset(_select.COMPRESSOR, _select.CONDITIONS_EN_MT);
            Assert.False(Api.OpConds.UseCondTemp);
            Assert.Equal((90.0, 35.0), (Api.OpConds.CondensingPressure, Api.OpConds.CoolGasTemperature));

            Api.SetActiveCondensingUnitById(12);
            Api.OpConds.SetToPreset(_select.CONDENSING_UNIT, _select.CONDITIONS_EN_LT);
            Assert.Equal((-35.0, 32.0), (Api.OpConds.EvaporatingTemperature, Api.OpConds.Ambient));
        }

        [Fact]
        public void ConditionsReadBackAfterARatingAreTheOnesSet()
        {
            Api.SetMeasurementUnits(_select.UNITS_IMPERIAL);
            Api.SetActiveCompressorById(4);
            Api.OpConds.EvaporatingTemperature = -13;
            Api.OpConds.CondensingTemperature = 113;
            Api.OpConds.IntermediateAbsPressure = 97;
            Api.OpConds.UseIntermTemp = false;
            Assert.True(Api.ActiveCompressor.Data.Capacity > 0);
            IApiOpConditions op = Api.OpConds;
            Api.SetMeasurementUnits(_select.UNITS_SI);

            Assert.Equal(-13, op.EvaporatingTemperature, 9);
            Assert.Equal(113, op.CondensingTemperature, 9);
            Assert.Equal(97, op.IntermediateAbsPressure, 9);
        }

        [Fact]
        public void MaxIntermediatePressureFollowsTheCondensingPressureOfEviCompressorsOnly()
        {
            Api.SetActiveCompressorById(4);
            Api.OpConds.CondensingPressure = 20;
            double atTwenty = Api.ActiveCompressor.MaxAllowedIntermediatePressure;
            Api.OpConds.CondensingPressure = 25;
            Assert.True(Api.ActiveCompressor.MaxAllowedIntermediatePressure > atTwenty);
            Assert.True(atTwenty > 0 && atTwenty < 20);

            Api.SetActiveCompressorById(1);
            Assert.Equal(0, Api.ActiveCompressor.MaxAllowedIntermediatePressure);
        }
    }
}
