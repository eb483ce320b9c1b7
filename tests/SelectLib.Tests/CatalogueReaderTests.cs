/*
 * Loads the catalogue files from the test output folder through SelectReader into a DataStore,
 * then checks the refrigerants, families, compressors and condensing units it yields, along with
 * the version and key status records. The other load tests copy those files into a fresh temporary
 * folder and overwrite a few bytes in one file. They then check how the reader reports or
 * tolerates the change. CopyShipped must run before Patch, because Patch reads and writes only the
 * copy.
 */
using System;
using System.IO;
using System.Linq;
using BrireBex.SelectObjects;
using FileReader;
using FileReader.Concrete;
using Xunit;

namespace SelectLib.Tests
{
    /// <summary>
    /// Reads the catalogue shipped beside SelectLib.dll, and broken copies of it.
    /// </summary>
    public class CatalogueReaderTests : IDisposable
    {
        private static readonly string Shipped = AppContext.BaseDirectory;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty temporary
        /// folder. The trailing separator lets file names be appended by plain concatenation.
        /// </summary>
        private readonly string _copy = Directory.CreateTempSubdirectory("catalogue").FullName + Path.DirectorySeparatorChar;

        /// <summary>
        /// Removes the folder and everything in it after every test, including tests that never
        /// copied any files.
        /// </summary>
        public void Dispose() => Directory.Delete(_copy, true);

        [Fact]
        public void ShippedCatalogueLoadsCompletely()
        {
            var store = new DataStore();
            Assert.True(new SelectReader(Shipped).LoadData(store));

            Assert.False(store.VersionInfo.IsInvalidVersion || store.VersionInfo.IsInvalidDataStructure || store.VersionInfo.IsInvalidKey);
            // An empty version-status map means that no file was marked. Entries such as
            // InvalidVersion appear there, as the patch tests show.
            Assert.Empty(store.VersionInfo.DataFileVersionStatus);
            Assert.All(store.VersionInfo.DataFileKeyStatus.Values, status => Assert.Equal("OK", status));
            // The ordinal sort makes the comparison independent of both load order and culture.
            Assert.Equal(new[] { "R134a", "R404A", "R407F", "R744" }, store.Refrigerants.Values.Select(r => r.name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.All(store.Refrigerants.Values, r => Assert.True(r.DataAvailable));
            Assert.Contains(store.Families.Values, f => f.FamilyKind == FamilyKind.Compressor && f.index < 1000);
            Assert.True(store.PowerSupplies.Count >= 2);
            Assert.All(store.Compressors.Values, c => Assert.NotEmpty(c.data.envelopeList));
            Assert.Contains(store.Compressors.Values, c => c.isVariableSpeed());
            Assert.Contains(store.Compressors.Values, c => c.isDigital());
            Assert.Contains(store.Compressors.Values, c => c.isEVI());
            Assert.Contains(store.Compressors.Values, c => c.isTL());
            Assert.Contains(store.Compressors.Values, c => !c.isVariableSpeed() && !c.isDigital() && !c.isEVI() && !c.isTL());
            Assert.All(store.CondensingUnits.Values.Where(u => !u.isHlr), u => Assert.InRange(u.family.index, 1001, 1999));
            Assert.Contains(store.CondensingUnits.Values, u => u.CUType == CuType.Normal);
            Assert.Contains(store.CondensingUnits.Values, u => u.CUType == CuType.CO2);
            Assert.NotEmpty(store.MotorCodes);
            Assert.Contains(store.Compressors.Values, c => c.ElectricalData.Count > 0 && c.MechanicalData.Count > 0);
        }

        [Fact]
        public void DataLevelBelow980FailsTheLoad()
        {
            CopyShipped();
            // BitConverter writes the short in the machine's byte order, over the first two bytes
            // of the header file.
            Patch("header5.DWM", 0, BitConverter.GetBytes((short)970));

            var store = new DataStore();
            // A header below that level makes the whole load fail, unlike the per-file version
            // failure in the next test.
            Assert.False(new SelectReader(_copy).LoadData(store));
            Assert.True(store.VersionInfo.IsInvalidDataStructure);
            Assert.Equal("InvalidVersion", store.VersionInfo.DataFileVersionStatus["header5.DWM"]);
        }

        [Fact]
        public void OldFileVersionIsMarkedInvalidWhileTheLoadGoesOn()
        {
            CopyShipped();
            // Writes a four-byte float at offset 67 of the compressor file. The load still
            // succeeds, only that file is flagged, and compressors and units are still read.
            Patch("comp5.DWM", 67, BitConverter.GetBytes(45903f));

            var store = new DataStore();
            Assert.True(new SelectReader(_copy).LoadData(store));
            Assert.Equal("InvalidVersion", store.VersionInfo.DataFileVersionStatus["comp5.DWM"]);
            Assert.NotEmpty(store.Compressors);
            Assert.NotEmpty(store.CondensingUnits);
        }

        [Fact]
        public void EnvelopeUnitByteReachesItsSlotsEnvelope()
        {
            CopyShipped();
            // The first record after the header, performance index 1, has envelopes in slots 0 and 1.
            Patch("crate5.DWM", 642 + 604, new byte[] { 2 });

            var store = new DataStore();
            Assert.True(new SelectReader(_copy).LoadData(store));
            PerformanceData performance = store.Compressors.Values.First(c => c.bks_idx == 1).data;
            // The byte value 2 at that position turns the envelope in slot 0 to Imperial, while
            // every other slot stays SI.
            Assert.Equal(MeasurementUnits.Imperial, performance.envelopeList.Single(e => e.number == 0).units);
            Assert.All(performance.envelopeList.Where(e => e.number != 0), e => Assert.Equal(MeasurementUnits.SI, e.units));
        }

        [Fact]
        public void MotorCodeWithoutPolePairsCountsAsOnePair()
        {
            CopyShipped();
            // Motor code 1, the native code of the compressors, gets no poles.
            Patch("motcod5.DWM", 83 + 79, BitConverter.GetBytes((ushort)0));

            var store = new DataStore();
            Assert.True(new SelectReader(_copy).LoadData(store));
            Compressor compressor = store.Compressors.Values.First(c => c.bks_idx == 1);
            // The pole-pair count is read as 0, yet the expected 2900 at 50 Hz is the speed of one
            // pair. NominalSpeed scales that by the supply frequency, e.g. 2900 × 60 / 50 = 3480
            // on a 60 Hz supply.
            Assert.Equal(0, compressor.NativeMotorCode.polePairs);
            Assert.All(compressor.data.envelopeList, e => Assert.Equal(2900, e.MotorNominalSpeedAt50Hz));
            Assert.Equal(2900.0 * compressor.powerSupply.frequency / 50.0, compressor.NominalSpeed);
        }

        [Fact]
        public void PropertyLibraryUnloadsThroughItsFullHandle()
        {
            // Load takes the folder and returns a handle. A zero handle fails the test, and UnLoad
            // receives the same handle back.
            IntPtr handle = SelectConfiguration.Aserep.Load(Shipped);

            Assert.NotEqual(IntPtr.Zero, handle);
            SelectConfiguration.Aserep.UnLoad(handle);
        }

        private void CopyShipped()
        {
            // Copies only files ending in .DWM, .dat or .REF. The suffix match is case-sensitive.
            foreach (var file in Directory.GetFiles(Shipped).Where(f => f.EndsWith(".DWM") || f.EndsWith(".dat") || f.EndsWith(".REF")))
            {
                // File.Copy without overwrite would throw if this ran twice in one test.
                File.Copy(file, _copy + Path.GetFileName(file));
            }
        }

        private void Patch(string file, int offset, byte[] value)
        {
            var bytes = File.ReadAllBytes(_copy + file);
            // CopyTo throws when the value runs past the end of the file, and that happens before
            // the write, so the copy on disk stays unchanged.
            value.CopyTo(bytes, offset);
            File.WriteAllBytes(_copy + file, bytes);
        }
    }
}
