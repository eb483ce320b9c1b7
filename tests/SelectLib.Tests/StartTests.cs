using System.Collections.Generic;
using System.IO;
using FileReader.Concrete;
using SelectLib;
using Xunit;

namespace SelectLib.Tests
{
    [CollectionDefinition("SelectApi", DisableParallelization = true)]
    public class SelectApiCollection
    {
    }

    /// <summary>
    /// Starting the library and browsing the catalogue as a COM client does.
    /// </summary>
    [Collection("SelectApi")]
    public class StartTests
    {
        private readonly SelectApi _select = new SelectApi();

        private IAPI Api => _select.Api;

        private IKCRate KCRate => _select.LegacyApi.KCRate;

        [Fact]
        public void CatalogueLoadsFromBesideTheLibrary()
        {
            SelectData data = SelectData.Instance;

            Assert.True(data.SuccessfullyLoaded);
            Assert.All(data.Refrigerants, r => Assert.True(r.DataAvailable));
            Assert.Equal(Path.GetDirectoryName(typeof(SelectApi).Assembly.Location), Path.TrimEndingDirectorySeparator(data.ThePath));
        }

        [Fact]
        public void StartReportsValidDataAndItsVersions()
        {
            Assert.True(_select.FileVersionIsValid);
            Assert.NotNull(_select.Api);
            Assert.NotNull(_select.LegacyApi);
            Assert.Equal(45904, _select.DBVersionNumber);
            Assert.Equal(980, _select.DataStructureVersionNumber);
            Assert.True(_select.LibraryVersionNumber > 0);
        }

        [Fact]
        public void MeasurementUnitsAreKeptUntilChanged()
        {
            Api.SetMeasurementUnits(_select.UNITS_IMPERIAL);
            Assert.Equal(_select.UNITS_IMPERIAL, Api.SelectedMeasurementUnits);
            Api.SetMeasurementUnits(_select.UNITS_SI);
            Assert.Equal(_select.UNITS_SI, Api.SelectedMeasurementUnits);
        }

        [Fact]
        public void CursorsBrowseTheCatalogueAndEndWithMinusOne()
        {
            var refrigerants = new List<string>();
            int index = 0;
            while (true)
            {
                Api.FindRefrigerant(ref index, out int id, out string name, out bool isGlide);
                if (index == -1) break;
                refrigerants.Add(name + (isGlide ? "*" : ""));
            }
            Assert.Equal(new[] { "R404A*", "R134a", "R407F*", "R744" }, refrigerants);

            index = 2;
            Api.FindPowerSupply(ref index, out int supplyId, out string supply, out int frequency, out int phases, out double voltage);
            Assert.Equal((47, "230V/1/50Hz", 50, 1, 230.0, 3), (supplyId, supply, frequency, phases, voltage, index));
            Api.FindPowerSupply(ref index, out supplyId, out supply, out frequency, out phases, out voltage);
            Assert.Equal(-1, index);

            index = 1;
            Api.FindFamily(_select.CONDENSING_UNIT, ref index, out int familyId, out string family);
            Assert.Equal((1002, "CO2 condensing units"), (familyId, family));

            index = 0;
            Api.FindProduct(ref index, 1, 45, 1, out int productId, out int productType, out string product);
            Assert.Equal((1, _select.COMPRESSOR, "SCF-170-404"), (productId, productType, product));
            Api.FindProduct(ref index, 1, 45, 1, out productId, out productType, out product);
            Assert.Equal((-1, -1, null), (index, productId, product));
        }

        [Fact]
        public void SystemDesignFilterKeepsOnlyProductsWithThatDesign()
        {
            int index = 0;
            Api.FindUnitBySystemDesign(ref index, 4, 45, 1002, _select.SYSTEM_DESIGN_FLASHTANK_MT, out int productId, out int productType, out string name);
            Assert.Equal((12, _select.CONDENSING_UNIT, "CUT-045-744"), (productId, productType, name));

            index = 0;
            Api.FindUnitBySystemDesign(ref index, 4, 45, 1002, _select.SYSTEM_DESIGN_BOOSTER_LT, out productId, out productType, out name);
            Assert.Equal(-1, index);

            index = 0;
            Api.FindCompressorBySystemDesign(ref index, 1, 45, 1, 0, out productId, out productType, out name);
            Assert.Equal("SCF-170-404", name);
        }

        [Fact]
        public void ActivatingAProductSetsItsIdentityAndCapabilities()
        {
            Api.SetActiveCompressorByName("SCT-045-744", 4, 45, 5);
            ICompressor compressor = Api.ActiveCompressor;
            Assert.Equal((5, "SCT-045-744", 4, 45, 5), (compressor.Index, compressor.Name, compressor.RefrigerantId, compressor.PowerSupplyId, compressor.FamilyId));
            Assert.True(compressor.IsTranscritical);
            Assert.False(compressor.IsEvi || compressor.IsVariableSpeed || compressor.IsVariableLoad || compressor.IsTandem);

            Api.SetActiveCompressorById(4);
            Assert.True(Api.ActiveCompressor.IsEvi);
            Api.SetActiveCompressorById(2);
            Assert.True(Api.ActiveCompressor.IsVariableSpeed);
            Api.SetActiveCompressorById(3);
            Assert.True(Api.ActiveCompressor.IsVariableLoad);

            Api.SetActiveCondensingUnitById(12);
            ICondensingUnit unit = Api.ActiveCondensingUnit;
            Assert.Equal(("CUT-045-744", "SCT-045-744", 1002), (unit.Name, unit.CompressorName, unit.FamilyId));
            Assert.True(unit.IsTranscritical);
            Assert.False(unit.IsSEPRCompliant || unit.IsHLR || unit.IsEvi);

            Api.SetActiveCompressorByName("NO-SUCH-MODEL", 1, 45, 1);
            Assert.Equal(("Not Set", -1, -1), (Api.ActiveCompressor.Name, Api.ActiveCompressor.Index, Api.ActiveCompressor.RefrigerantId));
            Api.SetActiveCondensingUnitByName("NO-SUCH-UNIT", 1, 45, 1001);
            Assert.Equal(("Not Set", -1), (Api.ActiveCondensingUnit.Name, Api.ActiveCondensingUnit.Index));
        }

        [Fact]
        public void LegacyEnumerationListsTheCatalogue()
        {
            KCRate.version(out int dataVersion, out short dataLevel, out short programVersion);
            Assert.Equal((45904, (short)980), (dataVersion, dataLevel));

            KCRate.findFirstRefrig(out string name, out short code, out short kind, out int idx);
            Assert.Equal(("R404A", (short)1, (short)'D', 1), (name, code, kind, idx));

            KCRate.findFirstFamily(out name, out code, out idx);
            Assert.Equal(("Scroll compressors", (short)1), (name, code));

            KCRate.findFirstSupply(out name, out int supplyCode, out short frequency, out short phases, out double voltage, out idx);
            Assert.Equal(("400V/3/50Hz", 45, (short)50, (short)3, 400.0), (name, supplyCode, frequency, phases, voltage));

            KCRate.findFirstModel(1, 45, out name, out int modelCode, out short family, out double sweptVolume, out short control, out idx);
            Assert.Equal(("SCF-170-404", 1, (short)1, 17.0, (short)0), (name, modelCode, family, sweptVolume, control));
            KCRate.findNextModel(1, 45, out name, out modelCode, out family, out sweptVolume, out control, ref idx);
            Assert.Equal(("SCM-120-404", (short)2), (name, control));
            // The HLR compressor, then its unit listed as a compressor.
            KCRate.findNextModel(1, 45, out name, out modelCode, out family, out sweptVolume, out control, ref idx);
            KCRate.findNextModel(1, 45, out name, out modelCode, out family, out sweptVolume, out control, ref idx);
            Assert.Equal(("HLR-130-404", 20, (short)10, 12.75), (name, modelCode, family, sweptVolume));
            KCRate.findNextModel(1, 45, out name, out modelCode, out family, out sweptVolume, out control, ref idx);
            Assert.Equal((null, -1), (name, idx));

            KCRate.findFirstUFamily(out name, out code, out idx);
            Assert.Equal(("Condensing units", (short)1001), (name, code));

            KCRate.findFirstUModel(4, 45, out name, out modelCode, out family, out short sepr, out idx);
            Assert.Equal(("CUT-045-744", 12, (short)1002), (name, modelCode, family));
        }

        [Fact]
        public void TestingWritesItsReport()
        {
            File.Delete("CRTest.txt");
            KCRate.Testing("probe", 3, 1.5, true, new int[2, 4]);

            string report = File.ReadAllText("CRTest.txt");
            Assert.Contains("Name = probe", report);
            Assert.Contains("Array Dimensions = 2", report);
            Assert.Contains("Dimension 2 bounds = 0 and 3", report);
        }
    }
}
