/*
 * Checks that rating tables filled by GetTable and the coefficients from GetPolynomialCoefficients
 * agree with single-point ratings read through OpConds and ActiveCompressor.Data, in SI and
 * imperial units, and that the legacy KCRate calls return the same values and error codes. Grid
 * builds a header-only array that GetTable fills in place, Polynomial evaluates a ten-term set at
 * one (evaporating, condensing) point, and PointCapacity moves the shared operating point before a
 * value is read. Each test starts with Scf, which sets SI units, selects SCF-170-404 and applies
 * the EN MT preset in that order. The Collection attribute puts these classes in one xUnit
 * collection, so their tests run one at a time.
 */
using System.Linq;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Rating tables and polynomial coefficients through SelectApi and its legacy API, as a COM
    /// client calls them. Arrays are [column, row]: row 0 holds the condensing temperatures,
    /// column 0 the evaporating temperatures.
    /// </summary>
    [Collection("SelectApi")]
    public class TableTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own SelectApi.
        /// </summary>
        private readonly SelectApi _select = new SelectApi();

        private IAPI Api => _select.Api;

        /// <summary>
        /// Selects the model by name, refrigerant index 1 and supply code 45, then returns the
        /// active compressor whose OpConds the preset has just set.
        /// </summary>
        private ICompressor Scf()
        {
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Api.SetActiveCompressorByName("SCF-170-404", 1, 45, 1);
            // The preset comes after the unit switch so its values are stored in SI.
            Api.OpConds.SetToPreset(_select.COMPRESSOR, _select.CONDITIONS_EN_MT);
            return Api.ActiveCompressor;
        }

        /// <summary>
        /// Builds an array with (condensing count + 1) columns by (evaporating count + 1) rows that
        /// holds only headers: column c+1 of row 0 gets cond[c], row r+1 of column 0 gets evap[r],
        /// and cell [0,0] and every rating cell stay 0 for GetTable to fill. Example: Grid({-10},
        /// {40, 45}) gives a 3×2 array with [1,0] = 40, [2,0] = 45 and [0,1] = -10.
        /// </summary>
        private static double[,] Grid(double[] evap, double[] cond)
        {
            var table = new double[cond.Length + 1, evap.Length + 1];
            for (int c = 0; c < cond.Length; c++)
            {
                table[c + 1, 0] = cond[c];
            }
            for (int r = 0; r < evap.Length; r++)
            {
                table[0, r + 1] = evap[r];
            }
            return table;
        }

        /// <summary>
        /// Evaluates the cubic in the catalogue's term order [1, x, y, x², xy, y², x³, x²y, xy²,
        /// y³]; callers pass x as the evaporating temperature from column 0 and y as the condensing
        /// temperature or discharge pressure from row 0, and k must hold at least ten values.
        /// </summary>
        private static double Polynomial(double[] k, double x, double y)
        {
            return k[0] + k[1] * x + k[2] * y + k[3] * x * x + k[4] * x * y + k[5] * y * y + k[6] * x * x * x + k[7] * x * x * y + k[8] * x * y * y + k[9] * y * y * y;
        }

        /// <summary>
        /// Leaves the point set after reading the capacity, so a following read of Data.Power or
        /// Data.MassFlow refers to the same point.
        /// </summary>
        private double PointCapacity(double evap, double cond)
        {
            Api.OpConds.EvaporatingTemperature = evap;
            Api.OpConds.CondensingTemperature = cond;
            return Api.ActiveCompressor.Data.Capacity;
        }

        [Fact]
        public void GridCellsEqualPointRatings()
        {
            ICompressor compressor = Scf();
            double[,] capacity = Grid(new[] { -20.0, -10.0, 0.0 }, new[] { 30.0, 40.0, 45.0, 50.0 });
            // Cloned so the power table carries the same headers as the capacity table; GetTable's
            // first argument picks the quantity, 0 for capacity and 1 for power here.
            double[,] power = (double[,])capacity.Clone();
            compressor.GetTable(0, ref capacity);
            compressor.GetTable(1, ref power);
            // The error array has the grid's shape: 4 condensing + 1 columns by 3 evaporating + 1
            // rows.
            var errors = new int[5, 4];
            compressor.GetTableErrors(ref errors);

            for (int c = 1; c <= 4; c++)
            {
                for (int r = 1; r <= 3; r++)
                {
                    Assert.Equal(0, errors[c, r]);
                    Assert.True(capacity[c, r] > 0);
                    Assert.Equal(PointCapacity(capacity[0, r], capacity[c, 0]), capacity[c, r]);
                    // Power is read right after PointCapacity on the previous line set this cell's
                    // point; swapping the two asserts would compare against the previous cell.
                    Assert.Equal(compressor.Data.Power, power[c, r]);
                }
            }
            // capacity[1,3] (te 0, tc 30) > capacity[1,1] (te -20, tc 30) > capacity[4,1] (te -20,
            // tc 50): capacity rises with evaporating and falls with condensing temperature.
            Assert.True(capacity[1, 3] > capacity[1, 1] && capacity[1, 1] > capacity[4, 1]);
        }

        [Fact]
        public void CellsOutsideTheEnvelopeCarryMinusFive()
        {
            ICompressor compressor = Scf();
            // Cell [2,1] is te -30, tc 60 and cell [1,1] is te -30, tc 40; the scroll polygons in
            // the catalogue reach at most tc 45 at te -30.
            double[,] table = Grid(new[] { -30.0, -10.0 }, new[] { 40.0, 60.0 });
            compressor.GetTable(0, ref table);
            var errors = new int[3, 3];
            compressor.GetTableErrors(ref errors);

            // A cell outside the envelope carries error -5 and capacity 0, while its neighbour
            // inside is rated normally.
            Assert.Equal(-5, errors[2, 1]);
            Assert.Equal(0, table[2, 1]);
            Assert.Equal(0, errors[1, 1]);
            Assert.True(table[1, 1] > 0);
        }

        [Fact]
        public void ChangingAHeaderRecomputesTheTable()
        {
            ICompressor compressor = Scf();
            double[,] table = Grid(new[] { -10.0 }, new[] { 40.0, 45.0 });
            compressor.GetTable(0, ref table);
            double before = table[2, 1];

            // Only the header changes; GetTable reads headers from the array it is given, so
            // column 2 is rated at tc 50 and the header keeps that value.
            table[2, 0] = 50.0;
            compressor.GetTable(0, ref table);

            Assert.Equal(50.0, table[2, 0]);
            Assert.True(table[2, 1] < before);
            Assert.Equal(PointCapacity(-10.0, 50.0), table[2, 1]);
        }

        [Fact]
        public void ImperialConvertsCellsAndHeaders()
        {
            ICompressor compressor = Scf();
            double[,] si = Grid(new[] { -10.0 }, new[] { 45.0 });
            // SI reference capacity at te -10 °C, tc 45 °C.
            compressor.GetTable(0, ref si);

            // OpConds holds values in the selected units: the preset is set again after the switch.
            Api.SetMeasurementUnits(_select.UNITS_IMPERIAL);
            Api.OpConds.SetToPreset(_select.COMPRESSOR, _select.CONDITIONS_EN_MT);
            // 14 °F and 113 °F are -10 °C and 45 °C, the same point as the SI table.
            double[,] imperial = Grid(new[] { 14.0 }, new[] { 113.0 });
            compressor.GetTable(0, ref imperial);
            // Units go back to SI once the imperial table is filled; the assertions only read the
            // arrays.
            Api.SetMeasurementUnits(_select.UNITS_SI);

            Assert.Equal((14.0, 113.0), (imperial[0, 1], imperial[1, 0]));
            // Multiplying kW by 3600000 / 1055.05585262 gives Btu/h (joules per kWh over joules
            // per Btu); the double third argument is an absolute tolerance of 2 Btu/h.
            Assert.Equal(si[1, 1] * 3600000.0 / 1055.05585262, imperial[1, 1], 2.0);
        }

        [Fact]
        public void PolynomialCoefficientsReproduceTheTable()
        {
            // At the data's rating conditions (superheat 10 K, no subcooling) the capacity is the
            // catalogue polynomial, so the fit matches each cell within the table's rounding.
            ICompressor compressor = Scf();
            // UseSGR off with a 10 K superheat, together with the preset's subcooling, puts the
            // point at the data's rating conditions.
            Api.OpConds.UseSGR = false;
            Api.OpConds.SuctionSuperheat = 10.0;
            var k = new double[10];
            // Kind 0 is the capacity set, compared cell by cell with GetTable(0) below.
            compressor.GetPolynomialCoefficients(0, ref k);
            double[,] table = Grid(new[] { -20.0, -10.0, 5.0 }, new[] { 30.0, 45.0, 55.0 });
            compressor.GetTable(0, ref table);

            for (int c = 1; c <= 3; c++)
            {
                for (int r = 1; r <= 3; r++)
                {
                    // Absolute tolerance 0.0005 in the capacity's units.
                    Assert.Equal(table[c, r], Polynomial(k, table[0, r], table[c, 0]), 0.0005);
                }
            }

            // The CO2 compressor at a transcritical point: the fit is in discharge pressure over the
            // gas-cooler ratings alone, within 1 % where the gas cooler outlet nears the
            // pseudo-critical line; the legacy coefficients are the same.
            Api.SetActiveCompressorById(5);
            // Compressor id 5 is SCT-045-744; with UseCondTemp off the row-0 headers are discharge
            // pressures in bar, 80 to 100, and the fit's y is that pressure.
            Api.OpConds.UseCondTemp = false;
            Api.OpConds.CondensingPressure = 90.0;
            Api.ActiveCompressor.GetPolynomialCoefficients(0, ref k);
            table = Grid(new[] { -10.0, -5.0, 0.0 }, new[] { 80.0, 90.0, 100.0 });
            Api.ActiveCompressor.GetTable(0, ref table);
            for (int c = 1; c <= 3; c++)
            {
                for (int r = 1; r <= 3; r++)
                {
                    // Relative tolerance: 1 % of each cell's own value.
                    Assert.Equal(table[c, r], Polynomial(k, table[0, r], table[c, 0]), 0.01 * table[c, r]);
                }
            }
            var legacy = new double[10];
            var unused = new double[10];
            // Same compressor by name, refrigerant 4 and supply 45, with 10 K superheat and the
            // subcooling now in OpConds; only the first output is compared, the other three share
            // one scratch array.
            _select.LegacyApi.KCRate.CPIDcoeffs("SCT-045-744", 4, 45, false, 0, false, 10.0, Api.OpConds.Subcooling, false, ref legacy, ref unused, ref unused, ref unused);
            // Exact equality: the legacy call must give the same ten coefficients.
            Assert.Equal(k, legacy);
        }

        [Fact]
        public void LegacyCRatingFillsOnlyTheRequestedOutputs()
        {
            double[,] capacity = Grid(new[] { -20.0, -10.0 }, new[] { 40.0, 50.0 });
            double[,] power = new double[3, 3];
            double[,] current = new double[3, 3], massFlow = new double[3, 3], heat = new double[3, 3];
            var errors = new int[3, 3];
            // Flags at positions 0, 3 and 5 are set; the power, current and heat arrays must come
            // back all zero while mass flow is filled.
            var required = new[] { true, false, false, true, false, true, false };
            _select.LegacyApi.KCRate.CRating("SCF-170-404", 1, 45, false, true, 20.0, 0.0, ref required, ref capacity, ref power, ref current, ref massFlow, ref heat, ref errors);

            Assert.All(new[] { power, current, heat }, a => Assert.All(a.Cast<double>(), v => Assert.Equal(0.0, v)));
            // The mass-flow array started all zero, so its header 50 shows CRating writes the
            // capacity array's headers into that output too.
            Assert.Equal(50.0, massFlow[2, 0]);
            // Puts the legacy call's conditions (return gas 20, subcooling 0) on OpConds so each
            // cell can be compared with a point rating.
            Scf();
            Api.OpConds.SuctionGasReturn = 20.0;
            Api.OpConds.Subcooling = 0.0;
            for (int c = 1; c <= 2; c++)
            {
                for (int r = 1; r <= 2; r++)
                {
                    Assert.Equal(0, errors[c, r]);
                    Assert.Equal(PointCapacity(capacity[0, r], capacity[c, 0]), capacity[c, r]);
                    // Mass flow is read at the point PointCapacity just set.
                    Assert.Equal(Api.ActiveCompressor.Data.MassFlow, massFlow[c, r]);
                }
            }

            // freqLoad goes in as 60 and must come back as -1; the one-cell table must match
            // CRating's cell [1,1] (te -20, tc 40).
            float freqLoad = 60;
            double[,] again = Grid(new[] { -20.0 }, new[] { 40.0 });
            _select.LegacyApi.KCRate.CCCRating("SCF-170-404", 1, 45, false, true, 20.0, 0.0, ref freqLoad, ref required, ref again, ref power, ref current, ref massFlow, ref heat, ref errors);
            Assert.Equal((-1f, capacity[1, 1]), (freqLoad, again[1, 1]));
        }

        [Theory]
        [InlineData("SCF-170-404", 99, 45, -7)]
        [InlineData("SCF-170-404", 1, 99, -9)]
        [InlineData("SCF-170-404", 1, 46, -9)]
        [InlineData("NO-SUCH-MODEL", 1, 45, -8)]
        public void LegacyCRatingReportsNotFoundInEveryCell(string model, int refrigerant, int supply, int code)
        {
            double[,] capacity = Grid(new[] { -10.0 }, new[] { 45.0 });
            double[,] power = new double[2, 2], current = new double[2, 2], massFlow = new double[2, 2], heat = new double[2, 2];
            var errors = new int[2, 2];
            var required = new[] { true, true, true, true, true, true, false };
            _select.LegacyApi.KCRate.CRating(model, refrigerant, supply, false, true, 20.0, 0.0, ref required, ref capacity, ref power, ref current, ref massFlow, ref heat, ref errors);

            // Every element of the error array, header positions included, carries the code, and
            // no capacity is written.
            Assert.All(errors.Cast<int>(), e => Assert.Equal(code, e));
            Assert.Equal(0.0, capacity[1, 1]);
        }

        /// <summary>
        /// The ninth argument picks the unit system, false for SI and true for imperial; OpConds is
        /// then set to the same 10 K superheat and zero subcooling for the point checks.
        /// </summary>
        [Fact]
        public void CpidCoefficientsInSiAndImperial()
        {
            var kcRate = _select.LegacyApi.KCRate;
            double[] cap = new double[10], pel = new double[10], current = new double[10], mf = new double[10];
            kcRate.CPIDcoeffs("SCF-170-404", 1, 45, false, 0, false, 10.0, 0.0, false, ref cap, ref pel, ref current, ref mf);
            double[] capF = new double[10], pelF = new double[10], currentF = new double[10], mfF = new double[10];
            kcRate.CPIDcoeffs("SCF-170-404", 1, 45, false, 0, false, 10.0, 0.0, true, ref capF, ref pelF, ref currentF, ref mfF);

            Scf();
            Api.OpConds.UseSGR = false;
            Api.OpConds.SuctionSuperheat = 10.0;
            Api.OpConds.Subcooling = 0.0;
            double capacity = PointCapacity(-10.0, 45.0);
            double power = Api.ActiveCompressor.Data.Power;
            Assert.Equal(capacity, Polynomial(cap, -10.0, 45.0), 0.0005);
            Assert.Equal(power, Polynomial(pel, -10.0, 45.0), 0.0005);
            // The imperial set is evaluated at 14 °F / 113 °F and compared with the SI capacity
            // converted to Btu/h.
            Assert.Equal(capacity * 3600000.0 / 1055.05585262, Polynomial(capF, 14.0, 113.0), 2.0);
            // The integer 2 is a precision in decimal places, not a tolerance; current in amperes
            // is the same in both systems, so both fits give one value at the same point.
            Assert.Equal(Polynomial(current, -10.0, 45.0), Polynomial(currentF, 14.0, 113.0), 2);
        }
    }
}
