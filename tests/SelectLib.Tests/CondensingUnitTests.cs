/*
 * Rates condensing units through SelectApi. A unit is chosen by id, Rate writes the ambient and
 * evaporating temperatures, and the unit's Data and ErrorStatus are read after each change. Point
 * ratings are checked against GetTable grids, against the legacy KCRate U_Rating and CURating
 * calls, and against values built from R744 property functions for the booster and flash-tank
 * cases. Further tests cover a CO2 tandem unit, an EVI unit, an HLR unit reached by a negative id,
 * SEPR figures and unknown units. The collection attribute keeps these tests from running in
 * parallel with the rest of the SelectApi collection.
 */
using BrireBex.SelectObjects;
using FileReader.Concrete;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Condensing-unit ratings, SEPR and the legacy point rating through SelectApi as a COM client,
    /// with the sample catalogue's units 11 (CUF-170-404, condenser 1.0 kW/K, 2 K subcooling) and 12
    /// (CUT-045-744, CO2 gas cooler, receiver 35 bar); 35 (CUB-045-744) is 12 on the booster-cycle
    /// compressor 30, without a receiver.
    /// </summary>
    [Collection("SelectApi")]
    public class CondensingUnitTests
    {
        private readonly SelectApi _select = new SelectApi();

        private IAPI Api => _select.Api;

        private ICondensingUnit Unit => Api.ActiveCondensingUnit;

        /// <summary>
        /// Changes only the two temperatures, so the unit and all other conditions must already be
        /// set.
        /// </summary>
        private void Rate(double ambient, double evap = -10.0)
        {
            Api.OpConds.Ambient = ambient;
            Api.OpConds.EvaporatingTemperature = evap;
        }

        [Fact]
        public void HigherAmbientCondensesHigherWithLessCapacity()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCondensingUnitById(11);
            Rate(25);
            Assert.Equal(0, Unit.ErrorStatus);
            double tc25 = Unit.Data.CondensingTemperature, q25 = Unit.Data.Capacity;
            // With the 1.0 kW/K condenser, heat rejection equals the condensing temperature minus
            // the 25 °C ambient, e.g. 15 at 40 °C condensing.
            Assert.InRange(Unit.Data.HeatRejection, tc25 - 25 - 0.1, tc25 - 25 + 0.1);
            Rate(32);
            Assert.True(Unit.IsValid);
            Assert.InRange(Unit.Data.CondensingTemperature, 44.0, 47.0);
            Assert.True(Unit.Data.CondensingTemperature > tc25 + 5 && Unit.Data.Capacity < q25);
            // The outlet sits about 2 K below the condensing temperature, which is the unit's
            // subcooling.
            Assert.InRange(Unit.Data.UnitOutletTemp, Unit.Data.CondensingTemperature - 2.5, Unit.Data.CondensingTemperature - 1.5);
            Assert.Equal(0.15, Unit.Data.FanPower);

            Rate(50);
            Assert.Equal(-18, Unit.ErrorStatus);
        }

        [Fact]
        public void TableCellsEqualPointRatingsOverAmbients()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCondensingUnitById(11);
            Rate(32);
            var table = new double[3, 3];   // [column, row]: ambients 20 and 32 °C, evaporating -25 and -10 °C
            table[1, 0] = 20;
            table[2, 0] = 32;
            table[0, 1] = -25;
            table[0, 2] = -10;
            // GetTable fills a capacity for each pair of header values. Cell [2, 2] is ambient 32
            // at evaporating -10, the point just rated.
            Unit.GetTable(0, ref table);
            var errors = new int[3, 3];
            // The error grid uses the same [column, row] layout as the capacity table.
            Unit.GetTableErrors(ref errors);
            Assert.Equal(0, errors[2, 2]);
            Assert.Equal(Unit.Data.Capacity, table[2, 2]);
            Assert.True(table[1, 2] > table[2, 2] && table[1, 1] > table[2, 1]);

            var required = new bool[7];
            // Flags 0 and 6 are set, and the capacity and condensing-temperature grids are the
            // ones read back.
            required[0] = required[6] = true;
            // The clone passes the same header cells to the legacy call, and its results overwrite
            // the clone rather than table.
            var capacity = (double[,])table.Clone();
            var condTemp = new double[3, 3];
            // One scratch grid is passed for all four outputs that are not checked.
            var unused = new double[3, 3];
            var codes = new int[3, 3];
            _select.LegacyApi.KCRate.CURating("CUF-170-404", 1, 45, false, true, 20, 0, ref required, ref capacity, ref unused, ref unused, ref unused, ref unused, ref condTemp, ref codes);
            Assert.Equal(0, codes[2, 2]);
            // The legacy grid repeats the API's trend: at 32 °C it shows less capacity and a
            // condensing temperature more than 5 K higher than at 20 °C.
            Assert.True(capacity[2, 2] < capacity[1, 2] && condTemp[2, 2] > condTemp[1, 2] + 5);
        }

        [Fact]
        public void Co2UnitFollowsItsGasCoolerAndReceiver()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCondensingUnitById(12);

            // The default condensing temperature (45 °C, above CO2's critical point) is not the
            // unit's: it rates at the ambient, as its table cell and the legacy rating do.
            Rate(25);
            Assert.Equal(0, Unit.ErrorStatus);
            double q25 = Unit.Data.Capacity;
            var cells = new double[2, 2];
            cells[1, 0] = 25;
            cells[0, 1] = -10;
            Unit.GetTable(0, ref cells);
            Assert.Equal(q25, cells[1, 1]);
            string name = "";
            double cap = 0, pel = 0, i = 0, mf = 0, hr = 0, cond = 0;
            short error = 1;
            // The legacy call takes the unit id with an empty name, -10 evaporating and 25
            // ambient. It must land within 0.01 of the point rating.
            _select.LegacyApi.KCRate.U_Rating(12, ref name, 0, 0, -10, 25, false, true, 20, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            Assert.Equal(0, error);
            Assert.InRange(cap, q25 - 0.01, q25 + 0.01);

            // The preset replaces the default conditions before the unit is rated at 32 °C.
            Api.OpConds.SetToPreset(_select.CONDENSING_UNIT, _select.CONDITIONS_EN_MT);
            Rate(32);
            Assert.Equal(0, Unit.ErrorStatus);
            Assert.Equal(35.0, Unit.Data.CondensingTemperature);   // gas-cooler outlet 3 K above ambient
            Assert.InRange(Unit.Data.Capacity, 9.9, 10.3);          // compressor at 90.5 bar
            Assert.InRange(Unit.Data.UnitOutletTemp, -1.0, 0.0);    // saturated at 35 bar
            double q32 = Unit.Data.Capacity;
            Rate(10);
            Assert.Equal(20.5, Unit.Data.CondensingTemperature);   // min fan speed, 3 K subcooled
            Assert.True(Unit.Data.Capacity > q32);

            // The legacy grid starts from conditions whose condensing side the unit finds itself.
            var required = new bool[7];
            required[0] = true;
            var capacity = new double[2, 2];
            capacity[1, 0] = 32;
            capacity[0, 1] = -10;
            var unused = new double[2, 2];
            var codes = new int[2, 2];
            // Only capacity is requested. The grid holds ambient 32 and evaporating -10, and the
            // result must bracket the 9.9 to 10.3 of the point rating.
            _select.LegacyApi.KCRate.CURating("CUT-045-744", 4, 45, false, false, 10, 0, ref required, ref capacity, ref unused, ref unused, ref unused, ref unused, ref unused, ref codes);
            Assert.Equal(0, codes[1, 1]);
            Assert.InRange(capacity[1, 1], 9.0, 11.0);
        }

        [Fact]
        public void BoosterCycleFlashesAtTheCallersTankPressure()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCompressorById(30);
            IApiOpConditions op = Api.OpConds;
            op.EvaporatingTemperature = -10;
            op.UseCondTemp = false;
            op.CondensingPressure = 90;
            op.CoolGasTemperature = 35;
            op.FlashTankAbsPressure = 70;
            op.MultiStageCycleConfiguration = 1;   // cascade: single stage, the tank unchecked
            Assert.Equal(0, Api.ActiveCompressor.ErrorStatus);
            // single is the capacity with liquid taken from the gas cooler, and it is the baseline
            // for the booster gain.
            double single = Api.ActiveCompressor.Data.Capacity;
            Refrigerant r = SelectData.Instance.GetRefrigerantByDisplayName("R744");
            double hFlash = r.h_L(r.p1_t_B(38));
            double hSuction = r.h_V(20, r.p_t_D(-10));
            // gain compares the evaporator enthalpy rise with liquid from a 38 bar tank against
            // the rise with liquid from the gas cooler at 35 °C and 90 bar. hSuction is the vapour
            // at 20 °C and the pressure for -10 °C.
            double gain = (hSuction - hFlash) / (hSuction - r.h_V(35, 90));   // liquid from the tank, not the gas cooler
            foreach (int configuration in new[] { 0, 2 })
            {
                // Configurations 0 and 2 both check the tank: 70 bar gives -19, while 38 bar
                // rates, and the capacity ratio to single must then match gain.
                op.MultiStageCycleConfiguration = configuration;
                Assert.Equal(-19, Api.ActiveCompressor.ErrorStatus);
                op.FlashTankAbsPressure = 38;
                Assert.Equal(0, Api.ActiveCompressor.ErrorStatus);
                Assert.InRange(Api.ActiveCompressor.Data.Capacity / single, gain - 0.002, gain + 0.002);
                // Restoring 70 bar makes the next configuration start from the failing pressure
                // again.
                op.FlashTankAbsPressure = 70;
            }
            Api.SetActiveCompressorById(5);   // not booster compatible
            Assert.Equal(21, Api.ActiveCompressor.ErrorStatus);

            // The unit runs the booster cycle whatever the configuration; less flash gas at a higher tank pressure.
            op.MultiStageCycleConfiguration = 1;
            Api.SetActiveCondensingUnitById(35);
            Rate(32);
            // Type 2 together with -19 under configuration 1 shows that the unit checks the 70 bar
            // tank regardless.
            Assert.Equal((2, -19), (Unit.Type, (int)Unit.ErrorStatus));
            op.FlashTankAbsPressure = 38;
            Assert.Equal(0, Unit.ErrorStatus);
            double injected = Unit.Data.MassFlowLiquidInj;
            // quality is the vapour share after gas at 35 °C and 90.5 bar from the gas cooler is
            // flashed to 38 bar, i.e. (h_in - h_liquid) / (h_vapour - h_liquid). The injected
            // share of the total flow must match it within 0.01.
            double quality = (r.h_V(35, 90.5) - hFlash) / (r.h_V(r.t_p_D(38), 38) - hFlash);   // gas cooler at 90.5 bar
            Assert.InRange(injected / (injected + Unit.Data.MassFlow), quality - 0.01, quality + 0.01);
            Assert.InRange(Unit.Data.DischargeTemp, 60, 140);
            op.FlashTankAbsPressure = 45;
            // At 45 bar less liquid flashes, so the injected flow drops by more than 1.
            Assert.True(Unit.Data.MassFlowLiquidInj < injected - 1);

            // A tank pressure out of range leaves no table cells from the last good conditions.
            var table = new double[2, 2];
            table[1, 0] = 32;
            table[0, 1] = -10;
            Unit.GetTable(0, ref table);
            Assert.True(table[1, 1] > 0);
            op.FlashTankAbsPressure = 70;
            // The same array is reused, so the 0 shows that the cell was written again rather than
            // left over from the fill at 45 bar.
            Unit.GetTable(0, ref table);
            Assert.Equal(0, table[1, 1]);
        }

        [Fact]
        public void Co2TandemUnitRatesItsMembersWithControlledFansAndLiquidInjection()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCondensingUnitById(45);
            // Type 3 marks the tandem unit, whose vapour injection setup defaults to the flash
            // tank.
            Assert.True(Unit.Type == 3 && Unit.IsTandemCompressor);
            Assert.Equal(_select.VAPOUR_INJEC_SETUP_FLASHTANK, Api.OpConds.VapourInjSetup);
            Rate(20, -25);
            Assert.Equal(0, Unit.ErrorStatus);
            Assert.Equal(60, Unit.Data.FanSpeed);                   // controller: 60 % at 20 °C
            Assert.Equal(25.0, Unit.Data.CondenserOutletTemp);      // 3 K subcooled at 28 °C
            Assert.InRange(Unit.Data.DischargePressure, 68.0, 71.0);
            Assert.Equal(135.0, Unit.Data.DischargeTemp);           // held at the limit by liquid injection
            Assert.True(Unit.Data.FanPower > 0.05 && Unit.Data.MassflowBypass > 10 && Unit.Data.MassFlowLiquidInj > 5);
            double q = Unit.Data.Capacity;
            double injection = Unit.Data.MassFlowLiquidInj;
            Rate(10, -25);
            Assert.True(Unit.Data.FanSpeed == 30 && Unit.Data.Capacity > q && Unit.Data.MassFlowLiquidInj < injection);
            Rate(27.5, -25);                                        // transcritical: less again
            // Above CO2's critical pressure of 73.8 bar, this point is transcritical.
            Assert.True(Unit.ErrorStatus == 0 && Unit.Data.DischargePressure > 74 && Unit.Data.Capacity < q);

            // With the fixed-speed member off, the unit gives under half the capacity. The setting
            // stays off for the rest of the test.
            Api.OpConds.TandemFixSpeedCompressorOpStatus = _select.TANDEM_FIX_SPEED_OFF;
            Rate(20, -25);
            Assert.True(Unit.Data.Capacity < q / 2 && Unit.Data.MassFlowLiquidInj < injection);

            string name = "";
            double cap = 0, pel = 0, i = 0, mf = 0, hr = 0, cond = 0;
            short error = 1;
            _select.LegacyApi.KCRate.U_Rating(45, ref name, 0, 0, -25, 20, false, false, 10, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            Assert.Equal(0, error);
            // The legacy rating must land within 5 % of q, the capacity with both members on, even
            // though the API's fixed-speed member was last set off.
            Assert.InRange(cap, q * 0.95, q * 1.05);
        }

        [Fact]
        public void EviUnitReportsItsInjectionCycle()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCondensingUnitById(46);
            Assert.True(Unit.IsEvi);
            Rate(20, -25);
            Assert.Equal(0, Unit.ErrorStatus);
            double tsi = Unit.Data.EVIPerfIntermediateDewTemp;
            double injection = Unit.Data.EVIPerfInjectionMassflow;
            // The unit's outlet is the economizer's liquid outlet, at most 5.1 K above the
            // intermediate dew temperature.
            Assert.Equal(Unit.Data.EVIPerfLiquidTempAtOutlet, Unit.Data.UnitOutletTemp);
            Assert.InRange(Unit.Data.UnitOutletTemp, tsi, tsi + 5.1);   // economizer 5 K above the intermediate dew point
            Assert.True(Unit.Data.EVIPerfEconomizerLoad > 0.3 && injection > 3 && Unit.Data.EVIPerfIntermediatePressure > 4);
            Rate(32, -25);
            Assert.True(Unit.Data.EVIPerfIntermediateDewTemp > tsi + 2 && Unit.Data.EVIPerfInjectionMassflow > injection);
        }

        [Fact]
        public void HlrUnitCondensesAboveTheAmbientInEveryRating()
        {
            // Unit -20 mirrors the HLR compressor 20; without a condenser it condenses 13 K above
            // the ambient, as the medium-temperature unit presets do.
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCondensingUnitById(-20);
            // A negative id reaches the unit that mirrors compressor 20. Its condensing
            // temperature is 32 + 13 = 45 °C.
            Assert.Equal(_select.UNIT_TYPE_HLR, Unit.Type);
            Rate(32);
            Assert.Equal((0, 45.0), (Unit.ErrorStatus, Unit.Data.CondensingTemperature));
            var table = new double[3, 2];
            table[1, 0] = 20;
            table[2, 0] = 32;
            table[0, 1] = -10;
            Unit.GetTable(0, ref table);
            // Cell [2, 1] is ambient 32 at evaporating -10 and equals the point rating, while
            // ambient 20 gives more capacity.
            Assert.Equal(Unit.Data.Capacity, table[2, 1]);
            Assert.True(table[1, 1] > table[2, 1]);

            IKCRate kc = _select.LegacyApi.KCRate;
            string name = "HLR-130-404";
            double cap = 0;
            double pel = 0;
            double i = 0;
            double mf = 0;
            double hr = 0;
            double cond = 0;
            short error = 1;
            // Rates the unit by name with id 0. Condensing at 45 °C confirms the 13 K rise over
            // the 32 °C ambient.
            kc.U_Rating(0, ref name, 1, 45, -10, 32, false, false, 10, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            Assert.Equal((0, 45.0), (error, cond));
            double unitCap = cap;
            // Rating compressor -20 at evaporating -10 and condensing 45 must give the unit's
            // capacity, because the unit condenses at 45.
            kc.C_Rating(-20, ref name, 0, 0, -10, 45, false, false, 10, 0, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            Assert.Equal((0, unitCap), (error, cap));

            var required = new bool[7];
            required[0] = required[6] = true;
            var condTemp = new double[3, 2];
            var unused = new double[3, 2];
            var codes = new int[3, 2];
            // The reused table still holds its headers, so the legacy grid rates ambients 20 and
            // 32. That gives condensing temperatures of 20 + 13 = 33 and 32 + 13 = 45 °C.
            kc.CURating(name, 1, 45, false, false, 10, 0, ref required, ref table, ref unused, ref unused, ref unused, ref unused, ref condTemp, ref codes);
            Assert.Equal((0, unitCap, 33.0, 45.0), (codes[2, 1], table[2, 1], condTemp[1, 1], condTemp[2, 1]));

            int index = 0;
            // The first electrical entry found for unit -20 must have key E16001 and value 9.
            _select.LegacyApi.TechData.findFirstUElec(null, 0, 0, -20, ref index, out string key, out _, out double value);
            Assert.Equal(("E16001", 9.0), (key, value));
        }

        [Fact]
        public void SeprOfACompliantUnitAndZerosOtherwise()
        {
            Api.SetActiveCondensingUnitById(11);
            Assert.True(Unit.IsSEPRCompliant);
            Assert.InRange(Unit.SEPR.MT, 2.0, 5.0);
            Assert.Equal((2, 0.0), (Unit.SEPR.EnergyIndex, Unit.SEPR.LT));

            Api.SetActiveCondensingUnitById(12);
            // A unit that is not compliant reports zero in every SEPR field.
            Assert.False(Unit.IsSEPRCompliant);
            Assert.Equal((0, 0.0, 0.0), (Unit.SEPR.EnergyIndex, Unit.SEPR.MT, Unit.SEPR.LT));
        }

        [Fact]
        public void MissingUnitReportsSuperheatCodeWithZeroData()
        {
            Api.SetActiveCondensingUnitById(999);
            Assert.Equal(-16, Unit.ErrorStatus);
            Assert.False(Unit.IsValid);
            Assert.Equal(0.0, Unit.Data.Capacity);
        }

        [Fact]
        public void LegacyUnitRatingByIdByNameAndUnknown()
        {
            IKCRate kc = _select.LegacyApi.KCRate;
            string name = "";
            double cap = 0, pel = 0, i = 0, mf = 0, hr = 0, cond = 0;
            short error = 1;
            // Id 11 with an empty name fills in the unit name and rates the unit at 32 °C ambient.
            kc.U_Rating(11, ref name, 0, 0, -10, 32, false, false, 10, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            Assert.Equal((0, "CUF-170-404"), (error, name));
            Assert.InRange(cond, 44.0, 47.0);
            Assert.True(cap > 8 && pel > 4 && i > 7 && mf > 80);
            double cap32 = cap;

            // name still holds CUF-170-404 from the previous call, so id 0 rates the same unit by
            // name, here at 35 °C ambient.
            kc.U_Rating(0, ref name, 1, 45, -10, 35, false, false, 10, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            Assert.Equal(0, error);
            Assert.True(cap < cap32);

            name = "CUF-999";
            cap = -1;
            kc.U_Rating(0, ref name, 1, 45, -10, 32, false, false, 10, ref cap, ref pel, ref i, ref mf, ref hr, ref cond, ref error);
            // An unknown name gives -8 and leaves capacity at its starting -1.
            Assert.Equal((-8, -1.0), (error, cap));
        }
    }
}
