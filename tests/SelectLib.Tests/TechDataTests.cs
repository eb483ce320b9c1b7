/*
 * Exercises the cursor lookups of technical data, accessories, motor codes and languages on the
 * active compressor or condensing unit, and the legacy ITechData calls that find rows by id or by
 * model, refrigerant and supply. Every cursor takes its zero-based position in index by ref and
 * moves it on; at the end it sets index to -1, returns null strings and, where there is one,
 * category -1. Tests that switch to French set English back before they finish.
 */
using System.Collections.Generic;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Technical data, accessories, motor codes and languages through SelectApi, as a COM client calls them.
    /// </summary>
    [Collection("SelectApi")]
    public class TechDataTests
    {
        /// <summary>
        /// xUnit creates a class instance for each test, so each test has its own SelectApi.
        /// </summary>
        private readonly SelectApi _api = new SelectApi();

        /// <summary>
        /// Walks FindTechnicalData from position 0 on the unit (unit true) or the compressor until
        /// the cursor ends, formatting each row as "category headerKey name=value"; nothing here
        /// increments index, so the loop relies on the call to move it.
        /// </summary>
        private List<string> TechData(bool unit)
        {
            var lines = new List<string>();
            int index = 0;
            while (true)
            {
                string headerKey, name, value;
                int category;
                if (unit)
                {
                    _api.Api.ActiveCondensingUnit.FindTechnicalData(ref index, out headerKey, out category, out name, out value);
                }
                else
                {
                    _api.Api.ActiveCompressor.FindTechnicalData(ref index, out headerKey, out category, out name, out value);
                }
                // End of the cursor: the empty row is checked, not added.
                if (index == -1)
                {
                    Assert.True(headerKey == null && name == null && value == null && category == -1);
                    return lines;
                }
                lines.Add($"{category} {headerKey} {name}={value}");
            }
        }

        [Fact]
        public void LanguagesAreListedAndSelected()
        {
            var codes = new List<string>();
            int index = 0;
            // The first call comes before the loop so the index check runs after every call; the
            // last call leaves code null.
            _api.Api.FindAvailableLanguage(ref index, out string code);
            while (index != -1)
            {
                codes.Add(code);
                _api.Api.FindAvailableLanguage(ref index, out code);
            }
            Assert.Null(code);
            Assert.Equal(new[] { "en", "fr" }, codes);

            _api.Api.SetLanguage("fr");
            // An unknown code is ignored and the selection stays "fr".
            _api.Api.SetLanguage("xx");
            Assert.Equal("fr", _api.Api.SelectedLanguage);
            _api.Api.SetLanguage("en");
            Assert.Equal("en", _api.Api.SelectedLanguage);
        }

        [Fact]
        public void CompressorTechnicalDataInTwoLanguages()
        {
            _api.Api.SetLanguage("en");
            _api.Api.SetActiveCompressorByName("SCF-170-404", 1, 45, 1);
            var english = TechData(false);
            // Category 1 rows (headers 16001 to 16003, kind E in header25.DWM) come before
            // category 0 rows (kind M), although compTech5.DWM stores the mechanical rows first.
            Assert.Equal(new[]
            {
                "1 TechData16001 Max. operating current (A)=11.5", "1 TechData16002 Locked rotor current (A)=50",
                "1 TechData16003 Motor protection=Internal", "0 TechData2401 Net weight (kg)=36",
                "0 TechData2402 Oil charge (l)=1.9", "0 TechData2403 Suction connection=22 mm",
                "0 TechData2404 Discharge connection=16 mm",
            }, english);

            _api.Api.SetLanguage("fr");
            var french = TechData(false);
            _api.Api.SetLanguage("en");
            // Only the name is translated: category, key and value stay, and the row count
            // matches.
            Assert.Equal("0 TechData2401 Poids net (kg)=36", french[3]);
            Assert.Equal(english.Count, french.Count);
        }

        [Fact]
        public void UnitTechnicalData()
        {
            _api.Api.SetLanguage("fr");
            // Unit 12 is CUT-045-744; its rows are the four condTech5.DWM entries for unit 12,
            // electrical first.
            _api.Api.SetActiveCondensingUnitById(12);
            var french = TechData(true);
            _api.Api.SetLanguage("en");
            Assert.Equal(new[]
            {
                "1 TechData16001 Courant de service max. (A)=16", "0 TechData2401 Poids net (kg)=180",
                "0 TechData2490 Puissance ventilateur (kW)=0.31", "0 TechData2491 Volume réservoir (l)=12",
            }, french);
            // Back in English, row 1 is the same entry with its English name.
            Assert.Equal("0 TechData2401 Net weight (kg)=180", TechData(true)[1]);
        }

        [Fact]
        public void AccessoriesIncludedThenOptional()
        {
            // Compressor 1 has three accessories: 3002 included, 3001 and 3003 optional.
            _api.Api.SetActiveCompressorById(1);
            var lines = new List<string>();
            int index = 0;
            while (true)
            {
                _api.Api.ActiveCompressor.FindAccessory(ref index, out string headerKey, out string transKey, out int category, out string name, out string value);
                if (index == -1)
                {
                    Assert.Equal(-1, category);
                    break;
                }
                lines.Add($"{category} {headerKey} {transKey} {name}: {value}");
            }
            // Included accessories (category 0, translation key Acc2) come first, then optional
            // ones (category 1, Acc1), each group in header order.
            Assert.Equal(new[] { "0 Acc3002 Acc2 Service valves: 2 pieces", "1 Acc3001 Acc1 Crankcase heater: 1 piece", "1 Acc3003 Acc1 Sound jacket: 1 piece" }, lines);

            _api.Api.SetActiveCondensingUnitById(12);
            // Starting at 1 skips the first entry; both of unit 12's accessories are included, so
            // the category is 0.
            index = 1;
            _api.Api.ActiveCondensingUnit.FindAccessory(ref index, out _, out _, out int unitCategory, out string unitName, out _);
            Assert.Equal("Electronic controller", unitName);
            Assert.Equal(0, unitCategory);
        }

        [Fact]
        public void MotorCodesWithCurrentFactors()
        {
            // SCF-170-404 carries motor codes 1 and 4, TFD and TFC.
            _api.Api.SetActiveCompressorByName("SCF-170-404", 1, 45, 1);
            var codes = new List<string>();
            int index = 0;
            while (true)
            {
                // Outputs are code, supply text, voltage, direct-on-line connection, start
                // connection and current factor; the start connection is not part of the formatted
                // line.
                _api.Api.ActiveCompressor.FindMotorCode(ref index, out string code, out string supply, out string volts, out string dol, out string start, out string amps);
                if (index == -1)
                {
                    // Past the last code the current factor is null.
                    Assert.Null(amps);
                    break;
                }
                codes.Add($"{code} {supply} {volts} {dol} {amps}");
            }
            // 230 V three-phase against the native 400 V one at the same power factor: 400 / 230.
            Assert.Equal(new[] { "TFD 380-420V/3/50Hz 400 Y 1.00", "TFC 220-240V/3/50Hz 230 D 1.74" }, codes);

            _api.Api.SetActiveCondensingUnitById(12);
            index = 0;
            _api.Api.ActiveCondensingUnit.FindMotorCode(ref index, out string unitCode, out _, out _, out _, out _, out string unitAmps);
            Assert.Equal("TFD", unitCode);
            // The unit's first code, TFD, keeps factor 1.00.
            Assert.Equal("1.00", unitAmps);
        }

        [Fact]
        public void StarDeltaStartOfASecondMotorCode()
        {
            // Compressor 20 is HLR-130-404 with codes 1 and 10; index 1 reads the second, code 10.
            _api.Api.SetActiveCompressorById(20);
            int index = 1;
            _api.Api.ActiveCompressor.FindMotorCode(ref index, out string code, out _, out _, out string dol, out string start, out string amps);
            Assert.Equal(("TWD", "D", "Y/D", "1.00"), (code, dol, start, amps));

            // The legacy pair finds the same model by name: findFirst then one findNext lands on
            // the second code, TWD, with its Y/D start.
            _api.LegacyApi.TechData.findFirstMotorCode("HLR-130-404", 1, 45, 0, ref index, out code, out _, out _, out start);
            _api.LegacyApi.TechData.findNextMotorCode("HLR-130-404", 1, 45, 0, ref index, out code, out _, out _, out start);
            Assert.Equal(("TWD", "Y/D"), (code, start));
        }

        [Fact]
        public void InactiveProductOrIndexPastTheEndEndsTheCursor()
        {
            // No compressor matches the name, so the first call ends the cursor at once.
            _api.Api.SetActiveCompressorByName("NO-SUCH-MODEL", 1, 45, 1);
            int index = 0;
            _api.Api.ActiveCompressor.FindTechnicalData(ref index, out string headerKey, out int category, out _, out _);
            Assert.Equal(-1, index);
            Assert.Null(headerKey);
            Assert.Equal(-1, category);

            _api.Api.SetActiveCompressorById(1);
            // Compressor 1 has seven technical rows, three accessories and two motor codes, so
            // indexes 7, 3 and 2 are one past the last and end the cursor.
            index = 7;
            _api.Api.ActiveCompressor.FindTechnicalData(ref index, out headerKey, out category, out _, out _);
            Assert.Equal(-1, index);
            index = 3;
            _api.Api.ActiveCompressor.FindAccessory(ref index, out headerKey, out _, out category, out _, out _);
            Assert.Equal(-1, index);
            index = 2;
            _api.Api.ActiveCompressor.FindMotorCode(ref index, out string code, out _, out _, out _, out _, out _);
            Assert.Equal(-1, index);
            Assert.Null(code);
        }

        [Fact]
        public void LegacyTechDataByIdAndByName()
        {
            // With a null name the fourth argument selects the compressor or unit by id; with a
            // name the id 999 matches nothing and the name, refrigerant and supply decide. Keys
            // are the header index prefixed with M, E or A by its kind.
            ITechData tech = _api.LegacyApi.TechData;
            int index = 0;
            tech.findFirstMech(null, 0, 0, 1, ref index, out string key, out string dataName, out double dataValue);
            // dataName carries the value text and dataValue its number; index is 1 after the first
            // row.
            Assert.Equal(("M2401", "36", 36.0, 1), (key, dataName, dataValue, index));
            tech.findFirstElec("SCF-170-404", 1, 45, 999, ref index, out key, out dataName, out dataValue);
            Assert.Equal(("E16001", "11.5", 11.5), (key, dataName, dataValue));
            tech.findFirstUMech("CUF-170-404", 1, 45, 0, ref index, out key, out dataName, out dataValue);
            // The second mechanical row of CUF-170-404 (unit 11) is fan power, header 2490, 0.15
            // kW.
            tech.findNextUMech("CUF-170-404", 1, 45, 0, ref index, out key, out dataName, out dataValue);
            Assert.Equal(("M2490", 0.15), (key, dataValue));
            tech.findFirstUElec(null, 0, 0, 11, ref index, out key, out _, out dataValue);
            Assert.Equal(("E16001", 14.0), (key, dataValue));

            // Iacc lists included and Oacc optional accessories; dataName is the quantity as text.
            tech.findFirstIacc(null, 0, 0, 1, ref index, out key, out dataName);
            Assert.Equal(("A3002", "2"), (key, dataName));
            tech.findFirstOacc(null, 0, 0, 1, ref index, out key, out dataName);
            Assert.Equal(("A3001", "1"), (key, dataName));
            tech.findFirstUIacc(null, 0, 0, 12, ref index, out key, out _);
            Assert.Equal("A3004", key);
            tech.findFirstUOacc(null, 0, 0, 11, ref index, out key, out _);
            Assert.Equal("A3001", key);

            // By name with id 999: SCV-100-134 at refrigerant 2 and supply 47 has only code 3,
            // PFV.
            tech.findFirstMotorCode("SCV-100-134", 2, 47, 999, ref index, out string code, out string desc, out string value, out _);
            Assert.Equal(("PFV", "220-240V/1/50Hz", "230"), (code, desc, value));
            tech.findFirstUMotorCode(null, 0, 0, 11, ref index, out code, out _, out _, out _);
            // Unit 11's second code is TFC; the last output is its start connection, "-".
            tech.findNextUMotorCode(null, 0, 0, 11, ref index, out code, out _, out _, out string connection);
            Assert.Equal(("TFC", "-"), (code, connection));
        }

        [Fact]
        public void LegacyTechDataUnknownModelEndsAtOnce()
        {
            ITechData tech = _api.LegacyApi.TechData;
            int index = 0;
            tech.findFirstMech("NO-SUCH-MODEL", 1, 45, 999, ref index, out string key, out string dataName, out double dataValue);
            // An unknown model ends at once: index -1, null strings and value -1.
            Assert.Equal((-1, null, null, -1.0), (index, key, dataName, dataValue));
            index = 0;
            tech.findFirstUMotorCode("NO-SUCH-MODEL", 1, 45, 999, ref index, out string code, out _, out _, out _);
            Assert.Equal((-1, null), (index, code));
        }
    }
}
