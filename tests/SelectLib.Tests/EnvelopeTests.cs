using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Envelope points through SelectApi, as a COM client reads them: (cond, evap) rows, the
    /// low-evaporating side by rising cond, then the high-evaporating side by falling cond.
    /// </summary>
    [Collection("SelectApi")]
    public class EnvelopeTests
    {
        private readonly SelectApi _select = new SelectApi();

        private const string Fixed10K = "15/-30 45/-30 55/-20 60/-10 60/12.5 27/12.5 15/0";
        private const string Fixed20C = "15/-30 40/-30 50/-20 57/-10 60/0 60/12.5 27/12.5 15/0";

        private static string Rows(double[,] points, int count) =>
            string.Join(" ", Enumerable.Range(0, count).Select(i => $"{points[i, 0]}/{points[i, 1]}"));

        private List<string> Envelopes(bool unit = false)
        {
            var found = new List<string>();
            int index = 0;
            while (true)
            {
                var points = new double[20, 2];
                int type, count;
                bool isSGR;
                double value;
                if (unit)
                {
                    _select.Api.ActiveCondensingUnit.GetEnvelope(ref index, out type, out isSGR, out value, out count, ref points);
                }
                else
                {
                    _select.Api.ActiveCompressor.GetEnvelope(ref index, out type, out isSGR, out value, out count, ref points);
                }
                if (index == -1)
                {
                    Assert.True(type == -1 && !isSGR && value == 0.0 && count == 0);
                    return found;
                }
                found.Add($"{type} {isSGR} {value}: {Rows(points, count)}");
            }
        }

        [Fact]
        public void CompressorEnvelopesAtSpeedAndLoad()
        {
            var api = _select.Api;
            api.SetActiveCompressorByName("SCF-170-404", 1, 45, 1);
            Assert.Equal(new[] { $"1 False 10: {Fixed10K}", $"2 True 20: {Fixed20C}" }, Envelopes());

            api.SetActiveCompressorById(2);
            api.OpConds.SpeedHz = 100;
            Assert.Equal(new[] { "1 False 10: 15/-25 45/-25 58/-10 63/0 63/12.5 30/12.5 15/5" }, Envelopes());
            api.OpConds.SpeedHz = 40;
            Assert.Equal(new[] { "1 False 10: 17.5/-22.5 47.5/-22.5 60/-10 64/0 64/15 30/15 17.5/5" }, Envelopes());
            api.OpConds.SpeedHz = 120;
            Assert.Empty(Envelopes());

            api.SetActiveCompressorById(3);
            api.OpConds.PercentLoaded = 100;
            Assert.Equal(new[] { $"1 False 10: {Fixed10K}" }, Envelopes());
            api.OpConds.PercentLoaded = 33;
            Assert.Equal(new[] { "1 False 10: 15/-25 42/-25 52/-15 57/-5 57/12.5 27/12.5 15/0" }, Envelopes());
        }

        [Fact]
        public void CondensingUnitGivesItsCompressorsEnvelope()
        {
            // The CO2 unit's compressor: evaporating temperature against discharge pressure in bar.
            _select.Api.SetActiveCondensingUnitById(12);
            Assert.Equal(new[] { "1 False 10: 40/-25 90/-25 105/-15 110/-10 110/5 50/5 40/0" }, Envelopes(unit: true));
        }

        [Fact]
        public void CursorEndAndSmallArray()
        {
            _select.Api.SetActiveCompressorById(1);
            var points = new double[3, 2] { { 9, 9 }, { 9, 9 }, { 9, 9 } };
            int index = 0;
            _select.Api.ActiveCompressor.GetEnvelope(ref index, out _, out _, out _, out int count, ref points);
            Assert.Equal(1, index);
            Assert.Equal(7, count);
            Assert.Equal("15/-30 45/-30 55/-20", Rows(points, 3));

            points = new double[3, 2] { { 9, 9 }, { 9, 9 }, { 9, 9 } };
            index = 2;
            _select.Api.ActiveCompressor.GetEnvelope(ref index, out int type, out bool isSGR, out double value, out count, ref points);
            Assert.True(index == -1 && type == -1 && !isSGR && value == 0.0 && count == 0);
            Assert.Equal("9/9 9/9 9/9", Rows(points, 3));
        }

        [Fact]
        public void LegacyEnvelopeByIdAndByName()
        {
            var kcRate = _select.LegacyApi.KCRate;
            var points = new double[20, 2];
            short envIndex = 2;
            kcRate.getEnvelope(1, null, 0, 0, 50f, ref envIndex, out short type, out bool isSGR, out double gasTemp, out short count, ref points);
            Assert.Equal($"2 2 True 20: {Fixed20C}", $"{envIndex} {type} {isSGR} {gasTemp}: {Rows(points, count)}");

            envIndex = 1;
            kcRate.getEnvelope(0, "SCV-100-134", 2, 47, 40f, ref envIndex, out type, out isSGR, out gasTemp, out count, ref points);
            Assert.Equal("1 1 False 10: 17.5/-22.5 47.5/-22.5 60/-10 64/0 64/15 30/15 17.5/5", $"{envIndex} {type} {isSGR} {gasTemp}: {Rows(points, count)}");

            envIndex = 3;
            kcRate.getEnvelope(0, "SCF-170-404", 1, 45, 50f, ref envIndex, out type, out isSGR, out gasTemp, out count, ref points);
            Assert.True(envIndex == -1 && type == -1 && !isSGR && gasTemp == -1 && count == -1);
        }
    }
}
