using BrireBex.SelectObjects;
using FileReader.Concrete;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// OpConditions.calculateCycle with refrigerants from the shipped catalogue.
    /// </summary>
    public class OpConditionsCycleTests
    {
        private static Refrigerant Fluid(string name)
        {
            Assert.True(SelectData.Instance.SuccessfullyLoaded);
            return SelectData.Instance.GetRefrigerantByDisplayName(name);
        }

        [Theory]
        [InlineData("R404A", 50.0, true, 45.0, ErrorCode.LowPressureDiff)]   // evaporating above condensing
        [InlineData("R134a", 30.0, true, 30.0, ErrorCode.LowPressureDiff)]   // evaporating at condensing
        [InlineData("R744", 35.0, false, 90.0, ErrorCode.HighEvap)]          // evaporating above the critical point
        [InlineData("R744", -60.0, false, 90.0, ErrorCode.LowEvap)]          // below the triple-point pressure
        [InlineData("R744", -10.0, true, 40.0, ErrorCode.HighCond)]          // condensing temperature above critical
        public void CycleOutsideTheRefrigerantsRangeStopsTheRating(string fluid, double evap, bool useCondTemp, double cond, ErrorCode expected)
        {
            var op = new OpConditions { EvaporatingTemperature = evap, useCondTemp = useCondTemp };
            if (useCondTemp)
                op.CondensingTemperature = cond;
            else
                op.CondensingPressure = cond;

            ErrorCode code = op.calculateCycle(Fluid(fluid));

            Assert.Equal(expected, code);
            Assert.True(code >= ErrorCode.HardOpCondStop);
        }

        [Theory]
        [InlineData("R407F", GlideRefrigerantProtocol.MidPoint)]
        [InlineData("R407F", GlideRefrigerantProtocol.DewPoint)]
        [InlineData("R404A", GlideRefrigerantProtocol.DewPoint)]
        public void PressureDrivenCycleGivesBackTheTemperatures(string fluid, GlideRefrigerantProtocol protocol)
        {
            Refrigerant refrigerant = Fluid(fluid);
            var byTemperature = new OpConditions
            {
                RefrigerantProtocol = protocol,
                EvaporatingTemperature = -12.0,
                CondensingTemperature = 42.0,
                SuctionGasReturnTemperature = 18.0,
                Subcooling = 3.0
            };
            Assert.Equal(ErrorCode.NoError, byTemperature.calculateCycle(refrigerant));

            var byPressure = new OpConditions
            {
                RefrigerantProtocol = protocol,
                useEvapTemp = false,
                EvaporatingPressure = byTemperature.EvaporatingPressure,
                useCondTemp = false,
                CondensingPressure = byTemperature.CondensingPressure,
                useSGR = false,
                Superheat = byTemperature.Superheat,
                useLiq = true,
                LiquidTemperature = byTemperature.LiquidTemperature
            };
            Assert.Equal(ErrorCode.NoError, byPressure.calculateCycle(refrigerant));

            Assert.Equal(-12.0, byPressure.EvaporatingTemperature, 6);
            Assert.Equal(42.0, byPressure.CondensingTemperature, 6);
            Assert.Equal(18.0, byPressure.SuctionGasReturnTemperature, 6);
            Assert.Equal(3.0, byPressure.Subcooling, 6);
            Assert.True(byTemperature.EvaporatingPressure < byTemperature.CondensingPressure);
        }
    }
}
