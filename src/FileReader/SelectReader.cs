using FileReader.DataModels;
using BrireBex;
using BrireBex.SelectObjects;
using BrireBex.SelectObjects.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FileReader
{
    /// <summary>
    /// Between calls the loader keeps only the folder prefix and performList; everything else it
    /// builds goes into the container passed to LoadData.
    /// </summary>
    class SelectReader : SelectDataLoader
    {
        /// <summary>
        /// Lowest accepted data level. ReadHeader also requires the level to end in 0, so 980 and
        /// 990 pass while 985 fails; the value is also published through GetRequiredDataLevel and
        /// stored as MinDataLevel.
        /// </summary>
        private const int REQUIRED_DATA_LEVEL = 980;
        /// <summary>
        /// Stored as MinDataVersion only. The per-file checks compare each stored version with the
        /// literal 45903.9999 instead, so 45904.0 passes and 45903.5 fails.
        /// </summary>
        private const int REQUIRED_DATA_VERSION = 45904;

        /// <summary>
        /// Prefix that each file name is appended to by plain string concatenation, without
        /// Path.Combine, so it needs a trailing directory separator to name files inside a folder;
        /// a prefix ending in a separator plus "header5.DWM" gives the header file in that folder.
        /// </summary>
        private readonly string _filepath;
        /// <summary>
        /// Performance records keyed by crate5.DWM index, shared by ReadPerfData, ReadRPMData,
        /// CreateEnvelopes, ReadEnvelopeData and ReadCondensingUnits. It is an instance field that
        /// is never cleared, so a second LoadData on the same reader keeps the first run's entries
        /// and, for a repeated index, the first run's object.
        /// </summary>
        private Dictionary<int, PerformanceData> performList = new Dictionary<int, PerformanceData>();
        private const string DRAWING_KIND_COMPRESSOR = "c";
        private const string DRAWING_KIND_CONDUNIT = "u";
        private const string DRAWING_KIND_CONTROLVALVE = "v";
        private const string DRAWING_SUBKIND_2D = "2D";
        private const string DRAWING_SUBKIND_3D = "3D";
        private const string DRAWING_SUBKIND_PR = "PR";

        // This is an AES 128-bit key, used for file encryption + decryption
        private const string AES_KEY = "abcdefghijklmnop";


        /// <summary>
        /// Only stores the prefix; no file is opened until LoadData runs.
        /// </summary>
        public SelectReader(string filepath)
        {
            this._filepath = filepath;
        }

        /// <summary>
        /// Runs the readers in dependency order and returns false as soon as one of them fails,
        /// since each later reader is guarded by the running flag. The minimum level and version
        /// are written first, so they are present even when the header cannot be read. The family
        /// filter and the key and structure status adjustments below run whether or not loading
        /// succeeded.
        /// </summary>
        public override bool LoadData(IDataContainer data)
        {
            data.VersionInfo.MinDataLevel = REQUIRED_DATA_LEVEL;
            data.VersionInfo.MinDataVersion = REQUIRED_DATA_VERSION;

            // The key file has to be read before ReadHeader, which compares the header version
            // with KeyVersion and copies KeyFileExists into DataFilesRequireKey.
            ReadKeyFile(data);

            bool loaded = true;

            // Compressors whose family is unknown. ReadCompressors fills it, ReadPerfData prunes
            // it, ReadTandems rewrites tandem entries in it and ReadCondensingUnits searches it,
            // so the same instance has to reach all four.
            var hiddenCompressors = new Dictionary<int, Compressor>();

            // The header sets DataVersion, which every later per-file version check compares
            // against, and fills the families and refrigerants that the compressor and component
            // readers look up.
            loaded = ReadHeader(data);

            // Envelope types are needed later by CreateEnvelopes and power supplies by
            // ReadCompressors, so this has to run before both.
            if (loaded)
                loaded = ReadEnvelopeHeaders(data);

            // Motor codes have to exist before ReadCompressors resolves each compressor's twenty
            // motor-code slots.
            if (loaded)
                loaded = ReadMotorCodes(data);

            // Drawings have to precede compressors, components and units, which resolve their
            // drawing ids through GetDrawing as they are built.
            if (loaded)
                loaded = ReadDrawings(data);

            // Splits compressors between data.Compressors and the hidden dictionary, and creates
            // the HLR condensing units.
            if (loaded)
                loaded = ReadCompressors(data, hiddenCompressors);

            // Attaches performance data and removes compressors without it, so ReadTandems and
            // ReadCondensingUnits only see hidden compressors that have data.
            if (loaded)
                loaded = ReadPerfData(data, hiddenCompressors);

            // Replaces hidden tandem entries with TandemCompressor objects before
            // ReadCondensingUnits picks compressors from hidden.
            if (loaded)
                loaded = ReadTandems(data, hiddenCompressors);

            // Needs performList from ReadPerfData for the uperf lookups; it adds to the units
            // already created for HLR compressors.
            if (loaded)
                loaded = ReadCondensingUnits(data, hiddenCompressors);

            // Component families are looked up with a 2000 offset, matching the 'V' rows that
            // ReadHeader shifted by 2000.
            if (loaded)
                loaded = ReadObbemexModels(data);

            // Fills TechHeaders, which ReadObbemexTechnicalData looks up. It also attaches
            // technical data to compressors, condensing units and components, so all three must
            // already be loaded.
            if (loaded)
                loaded = ReadTechnicalData(data);

            if (loaded)
                loaded = ReadObbemexTechnicalData(data);

            // BOM rows attach to compressors, components and condensing units by ProductWebId, so
            // all three have to be loaded first.
            if (loaded)
                loaded = ReadBOMData(data);

            // Day/night records do not link to other data, but a failure here still skips
            // ReadComponentFilters.
            if (loaded)
                loaded = ReadDayNightData(data);

            // Runs last. It matches filters to components already loaded and resets IsInvalidKey
            // and IsInvalidVersion, which overrides what the earlier readers set.
            if (loaded)
                loaded = ReadComponentFilters(data);

            // Drops compressors whose family index is 22 by copying the rest aside and refilling
            // the same dictionary, so the container keeps its dictionary object. A null compressor
            // or null family gives a null index, which is not 22, so such entries are kept. This
            // runs even when loading failed.
            var nCompressors = new Dictionary<int, Compressor>();
            foreach (var kvp in data.Compressors.Where(c => c.Value?.family?.index != 22))
            {
                nCompressors[kvp.Key] = kvp.Value;
            }
            data.Compressors.Clear();

            foreach (var kvp in nCompressors)
            {
                data.Compressors[kvp.Key] = kvp.Value;
            }

            // Replaces all per-file key statuses with a single entry for the key file, so that
            // entry alone describes the key problem.
            if (!data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey)
            {
                data.VersionInfo.DataFileKeyStatus.Clear();
                data.VersionInfo.IsInvalidKey = true;
                data.VersionInfo.DataFileKeyStatus["SelectOEM.key"] = "NoKeyFile";
            }
            // A key whose expiry is before the current local time is treated like a missing key
            // file; if both checks apply, this one's entry replaces the first.
            if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && data.VersionInfo.KeyExpiryDate < DateTime.Now)
            {
                data.VersionInfo.DataFileKeyStatus.Clear();
                data.VersionInfo.IsInvalidKey = true;
                data.VersionInfo.DataFileKeyStatus["SelectOEM.key"] = "KeyExpired";
            }

            // A rejected data level reduces the version status map to the header entry alone.
            if (data.VersionInfo.IsInvalidDataStructure)
            {
                data.VersionInfo.DataFileVersionStatus.Clear();
                data.VersionInfo.DataFileVersionStatus["header5.DWM"] = "InvalidVersion";
            }

            return loaded;
        }

        /// <summary>
        /// Turns each hidden compressor that is both IsNewCoolMediumTemp and IsTandem into a
        /// TandemCompressor with its two single-compressor parts resolved. It returns true when
        /// there are no candidates. It stops at the first candidate whose parts cannot be found, or
        /// whose capacity-controlled part is not variable speed, and returns false; later
        /// candidates then stay unconverted, and LoadData skips the remaining readers.
        /// </summary>
        private bool ReadTandems(IDataContainer data, Dictionary<int, Compressor> hidden)
        {
            Compressor fixSpeed;
            Compressor capControlled = null;
            var tandemsSucceeded = true;
            // hidden is the caller's dictionary, not a copy, so the replacements below are seen by
            // ReadCondensingUnits.

            // ToDictionary takes a snapshot first. Enumerating hidden directly would throw
            // InvalidOperationException once the loop removes and adds entries.
            foreach (var kvp in hidden.Where(c => c.Value.IsNewCoolMediumTemp && c.Value.IsTandem).ToDictionary(c => c.Key, c => c.Value))
            {
                var tandemCompressor = new TandemCompressor(kvp.Value);
                // Each part is looked up among visible compressors first, then in
                // data.HiddenCompressors, which ReadPerfData does not prune, so a part is found
                // even after ReadPerfData has removed it from hidden.
                if ((data.Compressors.TryGetValue(tandemCompressor.singleCapCtrlCompIdx, out capControlled) || data.HiddenCompressors.TryGetValue(tandemCompressor.singleCapCtrlCompIdx, out capControlled)) &&
                    (data.Compressors.TryGetValue(tandemCompressor.singleFixSpeedCompIdx, out fixSpeed) || data.HiddenCompressors.TryGetValue(tandemCompressor.singleFixSpeedCompIdx, out fixSpeed)))
                {
                    tandemCompressor.CapControlledComp = capControlled;
                    tandemCompressor.FixSpeedComp = fixSpeed;
                    hidden.Remove(kvp.Key);
                    // The tandem's index must not already be a key in hidden, or Dictionary.Add
                    // throws ArgumentException out of LoadData.
                    hidden.Add(tandemCompressor.index, tandemCompressor);
                    // The result reflects only the tandem just built; a false here ends the loop.
                    tandemsSucceeded = capControlled.isVariableSpeed();
                }
                else
                {
                    tandemsSucceeded = false;
                }

                if (!tandemsSucceeded)
                {
                    break;
                }
            }

            return tandemsSucceeded;
        }

        /// <summary>
        /// Reads alcoadafit.DWM as 92-byte records with no version record: a 2-byte component index
        /// and three 30-byte strings for manufacturer, group and model, each trimmed of spaces. A
        /// row becomes a filter only if a component with that index exists and no filter with the
        /// same four values is already present, so repeated rows add one filter.
        /// </summary>
        private bool ReadComponentFilters(IDataContainer data)
        {
            bool loaded = true;
            BinaryReader bin = null;
            int RecordLength = 92;
            string path;
            path = _filepath + "alcoadafit.DWM";
            try
            {
                // The whole file is read into memory and parsed from a MemoryStream. A missing or
                // unreadable file throws, is logged by the outer catch, and makes the method
                // return false.
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    // Because this reader runs last, these resets replace whatever earlier readers
                    // set for the two flags; the key checks in LoadData can still set IsInvalidKey
                    // again afterwards.
                    data.VersionInfo.IsInvalidKey = false;
                    data.VersionInfo.IsInvalidVersion = false;
                    data.VersionInfo.DataFileKeyStatus["alcoadafit.DWM"] = "OK";

                    // A trailing partial record shorter than 92 bytes is ignored.
                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        string manufacturer = ReadVbString(bin, 30)?.Trim();
                        string group = ReadVbString(bin, 30)?.Trim();
                        string model = ReadVbString(bin, 30)?.Trim();

                        // Matches on the component's index property over all values rather than by
                        // key; ReadObbemexModels stores components under their own index, so this
                        // finds the entry a key lookup would.
                        var component = data.Components.Values.FirstOrDefault(c => c.index == index);
                        if ((component != null) &&
                            !data.ComponentFilters.Any(f => f.Manufacturer == manufacturer &&
                                                            f.Group == group &&
                                                            f.Compressor == model &&
                                                            f.Component.index == index))
                        {
                            data.ComponentFilters.Add(new ComponentFilter
                            {
                                Manufacturer = manufacturer,
                                Group = group,
                                Compressor = model,
                                Component = component
                            });
                        }

                        i += RecordLength;
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }
            return loaded;
        }

        /// <summary>
        /// Static, so the required level can be read without creating a reader.
        /// </summary>
        public static int GetRequiredDataLevel()
        {
            return REQUIRED_DATA_LEVEL;
        }

        /// <summary>
        /// Reads header5.DWM in 50-byte records: index 2, name 35, type 1, classification 1,
        /// version 4, code 3, GWP 2, sort order 2. The first record gives DataLevel from its index
        /// and DataVersion from its version. Later rows of type 'R' become refrigerants; the others
        /// become families, of which only classes C, H, U and V are stored.
        /// </summary>
        private bool ReadHeader(IDataContainer data)
        {
            bool loaded = true;
            BinaryReader bin = null;
            int RecordLength = 50;
            string path;
            path = _filepath + "header5.DWM";
            try
            {

                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        // The first record's index is the data level and is read signed, so it may
                        // be negative. Its name, the two flag bytes, the code and the two trailing
                        // fields are read only to move past them.
                        int indexAux = bin.ReadInt16();
                        ReadVbString(bin, 35);
                        bin.ReadByte();
                        bin.ReadByte();
                        double Verx = bin.ReadSingle();
                        ReadVbString(bin, 3);
                        bin.ReadInt16();
                        bin.ReadInt16();
                        i += RecordLength;
                        string internalSuffix = string.Empty;

                        // A negative level only adds the " [INTERNAL]" suffix to the display text;
                        // the level check below still rejects it.
                        if (indexAux < 0)
                        {
                            internalSuffix = " [INTERNAL]";
                        }

                        data.VersionInfo.DataFilesRequireKey = true;
                        data.VersionInfo.DataLevel = indexAux;
                        data.VersionInfo.DataVersion = (int)Verx;
                        // For level 990 and version 45904 this gives "9.90 / 45904"; level -990
                        // gives the same text followed by " [INTERNAL]". The N2 format uses the
                        // current culture's decimal separator.
                        data.VersionInfo.DataFullVersionInfo = string.Format("{0} / {1}{2}", Math.Abs((decimal)indexAux / 100M).ToString("N2"), Verx, internalSuffix);

                        bool versionValid = true;
                        // The level has to end in 0 and be at least 980: 990 passes, 985 and 970
                        // fail, and every negative level fails because it is below 980. A failure
                        // marks the data structure invalid and makes the method return false, but
                        // the data rows below are still read.
                        versionValid = indexAux.ToString().EndsWith("0") && indexAux >= REQUIRED_DATA_LEVEL;
                        // This replaces the true assigned above, so from here on the flag equals
                        // KeyFileExists.
                        data.VersionInfo.DataFilesRequireKey = data.VersionInfo.KeyFileExists;

                        if (!versionValid)
                        {
                            data.VersionInfo.DataFileVersionStatus["header5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.IsInvalidDataStructure = true;
                            loaded = false;
                        }

                        // Unlike the level check, a low version only marks the version invalid and
                        // does not make the method return false.
                        if (Verx < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["header5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        // Compares whole-number parts and ignores sign: a header version of
                        // 45904.6 matches a key version of 45904 or -45904. It is checked only
                        // when a key file exists and is required.
                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)Verx) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["header5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        // OK is written only when the level, version and key checks all passed;
                        // otherwise the status written by the failing check stays.
                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["header5.DWM"] = "OK";
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        loaded = false;
                    }

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        string name = ReadVbString(bin, 35);
                        char type = (char)bin.ReadByte();
                        char classification = (char)bin.ReadByte();
                        double version = bin.ReadSingle();
                        string code = ReadVbString(bin, 3);
                        int gwp = bin.ReadUInt16();
                        int sortOrder = bin.ReadUInt16();

                        // Type 'R' rows are refrigerants keyed by their unshifted index, and
                        // classification 'G' is stored as 'D'.
                        if (type.Equals('R'))
                        {
                            if (classification.Equals('G'))
                            {
                                classification = 'D';
                            }

                            // The initializer then sets classification to the three-letter code
                            // string, while the constructor received the single classification
                            // character.
                            var refrigerant = new Refrigerant(name, version, index, classification, sortOrder)
                            {
                                classification = code,
                                GWP = gwp
                            };
                            data.Refrigerants.Add(refrigerant.index, refrigerant);
                        }
                        else
                        {
                            // Offsetting 'U' by 1000 and 'V' by 2000 lets all classes share one
                            // Families dictionary without key clashes. For example, a 'U' row with
                            // index 34 is stored as 1034. ReadCondensingUnits adds 1000 and
                            // ReadObbemexModels adds 2000 to match.
                            if (classification.Equals('U'))
                            {
                                index += 1000;
                            }
                            if (classification.Equals('V'))
                            {
                                index += 2000;
                            }
                            var family = new Family(name, index, classification, version, type);
                            // Classes other than C, H, U and V are read and dropped. C and H keep
                            // the unshifted index, so they share one key range.
                            switch (classification)
                            {
                                case 'C':
                                case 'H':
                                case 'U':
                                case 'V':
                                    data.Families.Add(family.index, family);
                                    break;
                            }
                        }

                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }

            // Runs only when loading succeeded. A refrigerant named X counts as having data when
            // the prefix plus "X.REF" exists; on failure the flag keeps its default.
            if (loaded)
            {
                foreach (var refrigerant in data.Refrigerants.Values)
                {
                    refrigerant.DataAvailable = File.Exists(_filepath + refrigerant.name + ".REF");
                }
            }

            return loaded;
        }

        /// <summary>
        /// Reads envtype5.DWM in 89-byte records: name 75, code 2, MTD flag 2, type 2 and two
        /// singles. Rows with a type below 45 become envelope types, some of them only with a valid
        /// key; rows with type 45 or more become power supplies. A read error in the data rows
        /// returns false at once.
        /// </summary>
        private bool ReadEnvelopeHeaders(IDataContainer data)
        {
            bool loaded = true;


            BinaryReader bin = null;
            int RecordLength = 89;
            string path;
            path = _filepath + "envtype5.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        // The first record is a version record: 75 + 2 + 2 + 2 bytes come before
                        // the version, which sits where data rows hold the first single, and the
                        // second single completes the 89 bytes.
                        ReadVbString(bin, 75);
                        bin.ReadUInt16(); //code
                        bin.ReadInt16();
                        bin.ReadInt16(); //type
                        double version = bin.ReadSingle();
                        bin.ReadSingle();

                        bool versionValid = true;

                        // Mismatch is judged on the truncated whole number, ignoring sign: a
                        // version of 45904.3 matches DataVersion 45904.
                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["envtype5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["envtype5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["envtype5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["envtype5.DWM"] = "OK";
                        }

                        i += RecordLength;
                    }
                    catch (Exception e)
                    {
                        e.ToDebugLog();
                        loaded = false;
                    }

                    while (i + RecordLength <= length)
                    {
                        string name = ReadVbString(bin, 75);
                        int code = bin.ReadUInt16();
                        int hasMTD = bin.ReadInt16();
                        int type = bin.ReadInt16();
                        double x1 = bin.ReadSingle();
                        double x2 = bin.ReadSingle();
                        // Types below 45 are split into two complementary groups, so every such
                        // row goes to exactly one of the two branches below.
                        if (type < 45)
                        {
                            // Types outside 3, 4, 10, 27, 34 to 37 and 43 to 44 are always stored.
                            if (type != 3 && type != 4 && type != 10 && type != 27 && (type < 34 || type > 37) && (type < 43 || type > 44))
                            {
                                var envHeader = new EnvelopeType(name, code, type, hasMTD != 0, x1, x2);
                                data.EnvelopeTypes.Add(envHeader.index, envHeader);
                            }

                            // Types in that set are stored only if a key file exists, no key has
                            // been found invalid so far and this file's own key status is OK.
                            // Otherwise they are absent, and any performance slot naming one gets
                            // no envelope in CreateEnvelopes, because GetEnvelopeHeader returns
                            // null for it.
                            if (type == 3 || type == 4 || type == 10 || type == 27 || (type >= 34 && type <= 37) || (type >= 43 && type <= 44))
                            {
                                var envHeader = new EnvelopeType(name, code, type, hasMTD != 0, x1, x2);
                                if (data.VersionInfo.KeyFileExists &&
                                    !data.VersionInfo.IsInvalidKey &&
                                    data.VersionInfo.DataFileKeyStatus["envtype5.DWM"].Equals("OK"))
                                {
                                    data.EnvelopeTypes.Add(envHeader.index, envHeader);
                                }
                            }
                        }
                        else
                        {
                            // Power-supply rows reuse the envelope layout: the first single is the
                            // nominal frequency and the second the maximum, each rounded to an
                            // integer, so 49.6 becomes 50.
                            int maxFrequency = (int)Math.Round(x2);
                            int nominalFrequency = (int)Math.Round(x1);
                            var powerSupply = new PowerSupply(name, code, maxFrequency, nominalFrequency, type);
                            data.PowerSupplies.Add(powerSupply.index, powerSupply);
                        }

                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return loaded;
        }

        /// <summary>
        /// Loads components from obbemexMod.DWM in 257-byte records, after the correction tables
        /// they refer to. If the correction factors fail to load, no components are read.
        /// </summary>
        private bool ReadObbemexModels(IDataContainer data)
        {
            var obbemexCorrectionTables = new List<ObbemexCorrectionTable>();

            if (!ReadObbemexCorrectionFactors(data, ref obbemexCorrectionTables))
            {
                return false;
            }

            BinaryReader bin = null;
            int RecordLength = 257;
            bool loaded = true;
            string path = _filepath + "obbemexMod.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;


                    try
                    {
                        // 58 + 4 + 195 bytes consume the whole 257-byte first record; the version
                        // sits where data rows hold minEvap.
                        bin.ReadBytes(58);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(RecordLength - 62);

                        bool versionValid = true;

                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["obbemexMod.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["obbemexMod.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["obbemexMod.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["obbemexMod.DWM"] = "OK";
                        }

                        i += RecordLength;
                    }
                    catch (Exception e)
                    {
                        e.ToDebugLog();
                        // A malformed version record stops the method before any component is
                        // read.
                        return false;
                    }


                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        string name = ReadVbString(bin, 25);
                        string link = ReadVbString(bin, 25);
                        Int16 family = bin.ReadInt16();
                        int refrigerant = bin.ReadInt16();
                        int ktIndex = bin.ReadInt16();
                        double minEvap = bin.ReadSingle();
                        double maxCond = bin.ReadSingle();
                        int draw2d = bin.ReadInt16();
                        int draw3d = bin.ReadInt16();
                        int drawPr = bin.ReadInt16();
                        string introText = ReadVbString(bin, 40);
                        string stdCond = ReadVbString(bin, 35);
                        string sparePartsKey = ReadVbString(bin, 100);
                        int appRange = bin.ReadByte();
                        int connectionType = bin.ReadByte();
                        int mopType = bin.ReadByte();
                        int equalizerType = bin.ReadByte();
                        double discharge = bin.ReadSingle();
                        int connectionSoU = bin.ReadByte();
                        int valveType = bin.ReadByte();

                        // Component families are the 'V' rows of header5.DWM stored with a 2000
                        // offset, so a family value of 5 is looked up as 2005. A row with no such
                        // family is dropped.
                        var fam = GetFamily(family + 2000, data);
                        var refri = GetRefrigerant(refrigerant, data);
                        // A component whose ktIndex matches no table gets a null CorrectionTable,
                        // and an unknown refrigerant likewise leaves refrigerant null; only a
                        // missing family drops the row.
                        var obbemexCorrectionTable = obbemexCorrectionTables.FirstOrDefault(t => t.Index == ktIndex);
                        if (fam != null)
                        {
                            var c = new Component(index, name, link, minEvap, maxCond, draw2d, draw3d, drawPr, introText,
                                stdCond, sparePartsKey, appRange, connectionType, mopType, equalizerType, connectionSoU, discharge, valveType);
                            c.Drawing2d = GetDrawing(c.idDraw2d, data);
                            c.Drawing3d = GetDrawing(c.idDraw3d, data);
                            // Only a positive drawPr is written to idDrawPr here; otherwise the
                            // value set by the constructor is kept before the drawing is resolved.
                            if (drawPr > 0)
                            {
                                c.idDrawPr = drawPr;
                            }
                            c.PhotoRealismDrawing = GetDrawing(c.idDrawPr, data);
                            c.family = fam;
                            c.refrigerant = refri;
                            c.CorrectionTable = obbemexCorrectionTable;
                            // The first row with a given index is kept; later rows with the same
                            // index are read and discarded.
                            if (!data.Components.ContainsKey(index))
                            {
                                data.Components.Add(index, c);
                            }
                        }
                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return loaded;
        }

        /// <summary>
        /// Reads alcokorr5.DWM and groups its rows into one ObbemexCorrectionTable per table index.
        /// Records are 261 bytes: index 2, refrigerant 2, category 1, liquid temperature 4, minimum
        /// evaporation 4, then 31 doubles (248).
        /// </summary>
        private bool ReadObbemexCorrectionFactors(IDataContainer data, ref List<ObbemexCorrectionTable> obbemexCorrectionTables)
        {
            BinaryReader bin = null;
            var RecordLength = 261;
            bool loaded = true;
            var path = _filepath + "alcokorr5.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        // 5 + 4 + 252 = 261 bytes; the version sits where data rows hold the
                        // liquid temperature.
                        bin.ReadBytes(5);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(RecordLength - 9);

                        bool versionValid = true;

                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["alcokorr5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["alcokorr5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["alcokorr5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["alcokorr5.DWM"] = "OK";
                        }

                        i += RecordLength;
                    }
                    catch (Exception e)
                    {
                        e.ToDebugLog();
                        return false;
                    }

                    var dataItems = new List<ObbemexCorrectionDataItem>();

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadInt16();
                        int refrigerant = bin.ReadInt16();
                        char category = (char)bin.ReadByte();
                        var temperature = bin.ReadSingle();
                        var minEvap = bin.ReadSingle();
                        var factors = new double[31];
                        for (int j = 0; j < 31; j++)
                        {
                            factors[j] = bin.ReadDouble();
                        }

                        dataItems.Add(new ObbemexCorrectionDataItem
                        {
                            Index = index,
                            RefrigerantCode = refrigerant,
                            Category = category,
                            LiqTemp = temperature,
                            MinEvap = minEvap,
                            Data = factors,
                        });

                        i += RecordLength;
                    }

                    bin.Close();

                    // The caller's list is cleared and refilled only here, so a failure before
                    // this point leaves it as it was passed in.
                    obbemexCorrectionTables.Clear();
                    // Makes one table per distinct index in first-appearance order, each holding
                    // its rows in file order; rows with indexes 3, 3, 7, 3 give a table of three
                    // rows for 3 and one of a single row for 7.
                    var tableIndexes = dataItems.Select(d => d.Index).Distinct().ToArray();
                    foreach (var tableIndex in tableIndexes)
                    {
                        var items = dataItems.Where(d => d.Index == tableIndex).ToArray();
                        obbemexCorrectionTables.Add(new ObbemexCorrectionTable(items));
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return loaded;
        }

        /// <summary>
        /// Reads alcotech.DWM in 133-byte records (id 2, header id 2, value 25, text 100,
        /// multiplier 4) and attaches each item to the component keyed by item.Index, in a list
        /// chosen by the header type. Items resolve their header through TechHeaders, so
        /// ReadTechnicalData has to run first. A running count, starting at 1 for the first data
        /// row, is passed to each item.
        /// </summary>
        private bool ReadObbemexTechnicalData(IDataContainer data)
        {
            BinaryReader bin = null;
            int recordLength = 133;
            bool loaded = true;
            string path = _filepath + "alcotech.DWM";
            var techList = new List<TechItem>();
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        // 129 + 4 = 133, so the final skip reads zero bytes; the version sits
                        // where data rows hold the multiplier.
                        bin.ReadBytes(129);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(recordLength - 133);

                        bool versionValid = true;

                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["alcotech.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["alcotech.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["alcotech.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["alcotech.DWM"] = "OK";
                        }

                        i += recordLength;
                    }
                    catch (Exception e)
                    {
                        e.ToDebugLog();
                        return false;
                    }

                    int count = 0;
                    while (i + recordLength <= length)
                    {
                        count++;
                        int id = bin.ReadUInt16();
                        int idHeader = bin.ReadInt16();
                        string itemValue = ReadVbString(bin, 25);
                        string itemText = ReadVbString(bin, 100);
                        double multi = bin.ReadSingle();

                        TechItem item;
                        // A positive header id that matches a TechHeader gives the item that
                        // header's kind. An unmatched, negative or zero id builds a placeholder
                        // TechHeader(id, 'V', 'X') instead, with -1 as the id when it is zero, and
                        // gives the item kind 'X'.
                        if (idHeader > 0)
                        {
                            // Looks up by the Index property over all values rather than by key;
                            // ReadTechnicalData stores headers under that same index, so this
                            // finds the entry a key lookup would.
                            var header = data.TechHeaders.Values.FirstOrDefault(h => h.Index == idHeader);
                            if (header != null)
                            {
                                item = new TechItem(id, itemValue, itemText, header.TechKind, 'V', multi, 0, header, count);
                            }
                            else
                            {
                                item = new TechItem(id, itemValue, itemText, 'X', 'V', multi, 0, new TechHeader(idHeader, 'V', 'X'), count);
                            }
                        }
                        else if (idHeader < 0)
                        {
                            item = new TechItem(id, itemValue, itemText, 'X', 'V', multi, 0, new TechHeader(idHeader, 'V', 'X'), count);
                        }
                        else
                        {
                            item = new TechItem(id, itemValue, itemText, 'X', 'V', multi, 0, new TechHeader(-1, 'V', 'X'), count);
                        }

                        techList.Add(item);
                        if (data.Components.ContainsKey(item.Index))
                        {
                            // Items whose header type is not one of the five listed are kept only
                            // in the local techList and are not attached anywhere.
                            switch (item.Header.Type)
                            {
                                case TechType.MechanicalData:
                                    // Only positive header indexes are attached here, which leaves
                                    // out the placeholders built for zero and negative ids.
                                    if (item.Header?.Index > 0)
                                    {
                                        data.Components[item.Index].ObbemexTechData.Add(item);
                                    }
                                    break;
                                case TechType.MOPOption:
                                    data.Components[item.Index].MOPOptions.Add(item);
                                    break;
                                case TechType.TemperatureRange:
                                    data.Components[item.Index].TempRanges.Add(item);
                                    break;
                                case TechType.MaxBulbTemp:
                                    data.Components[item.Index].MaxBulbTemps.Add(item);
                                    break;
                                case TechType.Controller:
                                    data.Components[item.Index].Controllers.Add(item);
                                    break;
                            }
                        }

                        i += recordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }

            return loaded;
        }

        /// <summary>
        /// Reads bomdata.DWM as 72-byte records with no version record and attaches each BoMItem to
        /// the component, compressor or condensing unit keyed by its ProductWebId, depending on its
        /// product type. Each item gets a sequence number that starts at 1 in file order. Items
        /// whose target cannot be found stay only in the local list.
        /// </summary>
        private bool ReadBOMData(IDataContainer data)
        {
            int recordLength = 72;
            bool loaded = true;
            string path = _filepath + "bomdata.DWM";
            var bomList = new List<BoMItem>();
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    var bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;
                    int sesq = 1;

                    while (i + recordLength <= length)
                    {
                        int id = bin.ReadUInt16();
                        // BinaryReader decodes UTF-8 by default, so ReadChar takes one byte only
                        // for values below 0x80. The 72-byte stride, 2 + 1 + 1 + 10 + 50 + 4 + 4,
                        // counts one byte here, and a longer character would shift every later
                        // field of the record.
                        char productType = bin.ReadChar();
                        int productSeq = bin.ReadByte();
                        string partCode = ReadVbString(bin, 10);
                        string quantity = ReadVbString(bin, 50);
                        int productWebId = bin.ReadInt32();
                        int quantitativeType = bin.ReadInt32();

                        var bom = new BoMItem(sesq, id, productType, productSeq, partCode, quantity, productWebId, quantitativeType);
                        bomList.Add(bom);

                        // Product types other than these three are read but not attached.
                        switch (bom.ProductType)
                        {
                            case ProductClass.Component:
                                if (!data.Components.ContainsKey(bom.ProductWebId))
                                {
                                    break;
                                }

                                var comp = data.Components[bom.ProductWebId];
                                if (comp == null)
                                {
                                    break;
                                }

                                comp.BoMItems.Add(bom);
                                break;
                            case ProductClass.Compressor:
                                if (!data.Compressors.ContainsKey(bom.ProductWebId))
                                {
                                    break;
                                }

                                var compr = data.Compressors[bom.ProductWebId];
                                if (compr == null)
                                {
                                    break;
                                }

                                compr.BoMItems.Add(bom);
                                break;
                            case ProductClass.CondUnit:
                                if (data.CondensingUnits.ContainsKey(bom.ProductWebId))
                                {
                                    data.CondensingUnits[bom.ProductWebId]?.BoMItems.Add(bom);
                                }

                                break;
                        }

                        i += recordLength;
                        sesq++;
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return loaded;
        }

        /// <summary>
        /// Reads comp5.DWM in 269-byte records. A row whose refrigerant is unknown is dropped. A
        /// row with a known family goes into data.Compressors unless its index is already there; a
        /// row with an unknown family goes into both hidden and data.HiddenCompressors. Compressors
        /// whose family has SetIndex 10 also get a matching condensing unit through
        /// AddHlrCompressor.
        /// </summary>
        private bool ReadCompressors(IDataContainer data, Dictionary<int, Compressor> hidden)
        {
            BinaryReader bin = null;
            int RecordLength = 269;
            bool loaded = true;
            string path = _filepath + "comp5.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;


                    try
                    {
                        // 67 + 4 + 198 = 269 bytes; the version sits where data rows hold minCond.
                        bin.ReadBytes(67);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(RecordLength - 71);

                        bool versionValid = true;

                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["comp5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["comp5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["comp5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["comp5.DWM"] = "OK";
                        }

                        i += RecordLength;
                    }
                    catch (Exception e)
                    {
                        e.ToDebugLog();
                        return false;
                    }


                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        int nonUniqueId = bin.ReadUInt16();
                        string modelName = ReadVbString(bin, 30);
                        // One byte between the model name and the family is read only to move past
                        // it.
                        bin.ReadByte();
                        int family = bin.ReadInt16();
                        int refrigerant = bin.ReadInt16();
                        int ps = bin.ReadInt16();
                        // Twenty motor-code ids stored one byte each, so only ids up to 255 can be
                        // referenced.
                        byte[] mc = new byte[20];
                        for (int k = 0; k < 20; k++)
                        {
                            mc[k] = bin.ReadByte();
                        }
                        int modelIndex = bin.ReadUInt16();
                        int elInd = bin.ReadUInt16();
                        int mechInd = bin.ReadUInt16();
                        double minCond = bin.ReadSingle();
                        double maxEvap = bin.ReadSingle();
                        double matchDual = bin.ReadSingle();
                        int draw2d = bin.ReadUInt16();
                        int draw3d = bin.ReadUInt16();
                        int drawPr = bin.ReadUInt16();
                        int id66or50 = bin.ReadUInt16();
                        int id33 = bin.ReadUInt16();
                        string introText = ReadVbString(bin, 40);
                        int idRange = bin.ReadUInt16();
                        byte pressMode = bin.ReadByte();
                        string sparePartsKey = ReadVbString(bin, 35);
                        string documentationKey = ReadVbString(bin, 100);
                        byte mapsMCcC = bin.ReadByte();
                        byte notSuppFlMC = bin.ReadByte();


                        // Family and power supply may come back null; only an unknown refrigerant
                        // drops the row.
                        var fam = GetFamily(family, data);
                        var powerSupply = GetSupply(ps, data);
                        var refrig = GetRefrigerant(refrigerant, data);
                        if (refrig != null)
                        {
                            var c = new Compressor(modelName, nonUniqueId, modelIndex, elInd, mechInd, index, draw2d, draw3d, drawPr, id66or50, id33, introText, minCond, maxEvap, matchDual, pressMode, sparePartsKey, documentationKey, mapsMCcC, notSuppFlMC);
                            c.Drawing2d = GetDrawing(c.idDraw2d, data);
                            c.Drawing3d = GetDrawing(c.idDraw3d, data);
                            // When id33 is positive it replaces the photo-realism drawing id
                            // before the drawing is resolved.
                            if (id33 > 0)
                            {
                                c.idDrawPr = id33;
                            }
                            c.PhotoRealismDrawing = GetDrawing(c.idDrawPr, data);
                            c.family = fam;
                            c.refrigerant = refrig;
                            c.powerSupply = powerSupply;
                            c.appRange = idRange;
                            // Slots whose id is not in motcod5.DWM are skipped, so MotorCodes
                            // holds the remaining codes in slot order.
                            for (int k = 0; k < 20; k++)
                            {
                                var motorCode = GetMotorCode(mc[k], data);
                                if (motorCode != null)
                                {
                                    c.MotorCodes.Add(motorCode);
                                }
                            }

                            // A native motor code whose value parses as an integer, for example
                            // "400", sets nominalVoltage; any other value leaves it unchanged.
                            var motorCd = c.NativeMotorCode;
                            if (motorCd != null && Int32.TryParse(motorCd.value, out var voltage))
                            {
                                c.nominalVoltage = voltage;
                            }

                            try
                            {
                                if (fam != null)
                                {
                                    // For a repeated index the first compressor is kept, and no
                                    // HLR unit is created for the later row.
                                    if (!data.Compressors.ContainsKey(c.index))
                                    {
                                        data.Compressors.Add(c.index, c);

                                        // These compressors are flagged isHlr and also appear as
                                        // condensing units, keyed by their negated index.
                                        if (c.family.SetIndex == 10)
                                        {
                                            c.isHlr = true;
                                            AddHlrCompressor(data, c);
                                        }
                                    }
                                }
                                else
                                {
                                    // hidden is a Dictionary, so a repeated index throws
                                    // ArgumentException here. The catch below logs it, and that
                                    // row is also left out of data.HiddenCompressors.
                                    hidden.Add(c.index, c);
                                    data.HiddenCompressors.Add(c.index, c);
                                }
                            }
                            catch (System.ArgumentException e)
                            {
                                e.ToDebugLog();
                            }
                        }

                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return loaded;
        }

        /// <summary>
        /// Builds a condensing unit that wraps one compressor and is keyed by the negated
        /// compressor index, so index 12 becomes -12. For any positive index the key is negative
        /// and cannot match a cond5.DWM unit, whose indexes are read unsigned. Drawings, family,
        /// application range and motor codes come from the compressor; the unit fields with no
        /// compressor counterpart are passed as zero or defaults.
        /// </summary>
        private void AddHlrCompressor(IDataContainer data, BrireBex.SelectObjects.Compressor compressor)
        {
            var unit = new CondensingUnit(compressor.modelName, -compressor.index, compressor, 0.0, new Fan(0.0), 0,
                compressor.idDraw2d, compressor.idDraw3d, compressor.idDrawPr, compressor.idIntroText,
                compressor.stdCond, 0.0, 0, compressor.SparePartsKey, 0, 'D', CuType.Normal,
                compressor.DocumentationKey, compressor.isOfficialModel() ? 1 : 0);
            unit.Drawing2d = GetDrawing(unit.idDraw2d, data);
            unit.Drawing3d = GetDrawing(unit.idDraw3d, data);
            unit.PhotoRealismDrawing = GetDrawing(unit.idDrawPr, data);
            unit.family = compressor.family;
            unit.appRange = compressor.appRange;

            foreach (var motorCode in compressor.MotorCodes)
            {
                unit.MotorCodes.Add(motorCode);
            }

            try
            {
                // An existing unit with the same key is kept and the new one is discarded.
                if (!data.CondensingUnits.ContainsKey(unit.index))
                {
                    data.CondensingUnits.Add(unit.index, unit);
                }
            }
            catch (System.ArgumentException e)
            {
                e.ToDebugLog();
            }
        }

        /// <summary>
        /// Reads Draw6.DWM in 83-byte records: index 2, name 35, file 40, kind 3, aspect 1,
        /// sub-kind 2. The first record is skipped with no version check. If adding a row throws,
        /// the outer catch returns false, and the rows added before it stay in data.Drawings.
        /// </summary>
        private bool ReadDrawings(IDataContainer data)
        {
            bool loaded = true;

            BinaryReader bin = null;
            int RecordLength = 83;
            string path;
            path = _filepath + "Draw6.DWM";
            try
            {

                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);
                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        bin.ReadBytes(RecordLength);
                        i += RecordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        loaded = false;
                    }

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        string name = ReadVbString(bin, 35);
                        string mbdrawFile = ReadVbString(bin, 40);
                        string kind = ReadVbString(bin, 3);
                        string aspect = ReadVbString(bin, 1);
                        string subKind = ReadVbString(bin, 2);
                        // The constructor takes aspect and sub-kind before the file name and kind,
                        // which is not the order the fields appear in the file.
                        data.Drawings.Add(index, new DrawingData(index, name, aspect, subKind, mbdrawFile, kind));
                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }
            return loaded;
        }

        /// <summary>
        /// Reads motcod5.DWM in 83-byte records: index 2, code 3, value 25, frame 15, two 15-byte
        /// installation fields, power factor 4, pole count 2, sync flag 2. The first record is a
        /// version record.
        /// </summary>
        private bool ReadMotorCodes(IDataContainer data)
        {
            bool loaded = true;

            BinaryReader bin = null;
            int RecordLength = 83;
            string path;
            path = _filepath + "motcod5.DWM";
            try
            {

                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;


                    try
                    {
                        // 75 + 4 + 4 = 83 bytes; the version sits where data rows hold the power
                        // factor.
                        bin.ReadBytes(75);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(4);
                        i += RecordLength;
                        bool versionValid = true;
                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["motcod5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["motcod5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["motcod5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["motcod5.DWM"] = "OK";
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        loaded = false;
                    }

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        string code = ReadVbString(bin, 3);
                        string value = ReadVbString(bin, 25);
                        string frame = ReadVbString(bin, 15);
                        string instMCode = ReadVbString(bin, 15);
                        string instSize = ReadVbString(bin, 15);
                        double powFat = bin.ReadSingle();
                        int noPoles = bin.ReadUInt16();
                        int sync = bin.ReadUInt16();

                        // Only a sync value of exactly 1 marks the motor synchronous, which
                        // ReadPerfData then uses to set a nominal speed of 3000.
                        var mc = new MotorCode(index, code, value, frame, instMCode, instSize, powFat, noPoles, sync == 1);
                        data.MotorCodes.Add(mc.index, mc);
                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }
            return loaded;
        }


        /// <summary>
        /// Reads crate5.DWM in 642-byte records into performList, then reads rpmdata.DWM, builds
        /// the envelopes, and links each compressor to the record named by its bks_idx. Compressors
        /// with no record, or with no power supply and a type other than OPEN, are removed from
        /// data.Compressors or from hidden after both loops. Envelope points from envdata5.DWM are
        /// read last, and then the special envelopes are moved out of each list into their own
        /// properties.
        /// </summary>
        private bool ReadPerfData(IDataContainer data, Dictionary<int, Compressor> hidden)
        {
            bool loaded = true;
            var badCompressors = new List<Compressor>();
            var hideCompressors = new List<Compressor>();
            BinaryReader bin = null;
            int RecordLength = 642;
            string path;
            path = _filepath + "crate5.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);
                    long length = b.Length;
                    long i = 0;


                    try
                    {
                        // Here the version is a double at offset 4, where data rows hold disp
                        // after the index and a skipped Int16; 4 + 8 + 630 = 642.
                        bin.ReadBytes(4);
                        double version = bin.ReadDouble();
                        bin.ReadBytes(RecordLength - 12);

                        bool versionValid = true;

                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["crate5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["crate5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["crate5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["crate5.DWM"] = "OK";
                        }

                        i += RecordLength;
                    }
                    catch (Exception e)
                    {
                        e.ToDebugLog();
                        return false;
                    }


                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        // Rows with index 0 are skipped whole, 2 + 640 bytes, so performList never
                        // holds key 0.
                        if (index > 0)
                        {

                            bin.ReadInt16();
                            var perfData = new PerformanceData();
                            // For a repeated index the row is still read, which keeps the stream
                            // aligned, but into an object that is not stored, so the first row
                            // with that index wins.
                            if (!performList.ContainsKey(index))
                            {
                                performList.Add(index, perfData);
                            }

                            perfData.index = index;
                            perfData.disp = bin.ReadDouble();
                            perfData.disp_total = bin.ReadDouble();
                            perfData.maxpower = bin.ReadDouble();
                            perfData.maxDisTemp = bin.ReadDouble();
                            perfData.minps = bin.ReadDouble();
                            perfData.maxpr = bin.ReadDouble();
                            perfData.minpdiff = bin.ReadDouble();
                            perfData.minpd = bin.ReadDouble();
                            perfData.maxpd = bin.ReadDouble();
                            perfData.comp_typ = (CompressorType)bin.ReadByte();
                            perfData.comp_sub_typ = (CompressorSubType)bin.ReadInt16();
                            perfData.rotind = bin.ReadSingle();
                            perfData.valid_data = bin.ReadByte();
                            // Six coefficient arrays of ten doubles each, 480 bytes in all,
                            // written into arrays that PerformanceData has to provide with at
                            // least ten slots.
                            for (int j = 0; j < 10; j++)
                            {
                                perfData.coeffCap[j] = bin.ReadDouble();
                            }
                            for (int j = 0; j < 10; j++)
                            {
                                perfData.coeffPel[j] = bin.ReadDouble();
                            }
                            for (int j = 0; j < 10; j++)
                            {
                                perfData.coeffI[j] = bin.ReadDouble();
                            }
                            for (int j = 0; j < 10; j++)
                            {
                                perfData.coeffMf[j] = bin.ReadDouble();
                            }
                            for (int j = 0; j < 10; j++)
                            {
                                perfData.coeffK_VE2[j] = bin.ReadDouble();
                            }
                            for (int j = 0; j < 10; j++)
                            {
                                perfData.coeffK_IE[j] = bin.ReadDouble();
                            }
                            for (int j = 0; j < 6; j++)
                            {
                                perfData.coeffStatus[j] = bin.ReadInt16();
                            }

                            perfData.speed = bin.ReadUInt16();
                            perfData.tempType = bin.ReadInt16();
                            perfData.gasTemp = bin.ReadSingle();
                            perfData.subcooling = bin.ReadSingle();
                            perfData.frequence = bin.ReadInt16();
                            perfData.status = bin.ReadInt16();

                            // Six envelope-type ids, one per slot; slot j later becomes envelope
                            // number j in CreateEnvelopes.
                            var envHeaderIndexes = new List<int>();
                            for (int j = 0; j < 6; j++)
                            {
                                envHeaderIndexes.Add(bin.ReadUInt16());
                            }

                            perfData.envHeaderIndexes = envHeaderIndexes.ToArray();

                            // One unit byte per slot: 2 is Imperial, 3 is KCal, anything else is
                            // SI. The envelopes do not exist yet, so the unit is kept by slot for
                            // CreateEnvelopes.
                            for (int j = 0; j < 6; j++)
                            {
                                byte unit = bin.ReadByte();
                                var u = MeasurementUnits.SI;
                                if (unit == 2)
                                {
                                    u = MeasurementUnits.Imperial;
                                }
                                else if (unit == 3)
                                {
                                    u = MeasurementUnits.KCal;
                                }

                                perfData.envUnits[j] = u;
                            }

                            perfData.gFactor = bin.ReadSingle();
                            perfData.spare1 = bin.ReadDouble();
                            perfData.MinimumSuperheat = bin.ReadDouble();
                            perfData.gFactor2 = bin.ReadSingle();
                            perfData.MinimumSuperheatRiskZone = bin.ReadDouble();
                        }
                        else
                        {
                            bin.ReadBytes(RecordLength - 2);
                        }

                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }

            // RPM data has to come before CreateEnvelopes, which reads CapControlData to set the
            // capacity-control flag of variable envelopes. If crate5.DWM failed, rpmdata.DWM is
            // not read, but envelopes are still built from whatever performList holds.
            if (loaded)
            {
                loaded = ReadRPMData(performList, data);
            }

            CreateEnvelopes(data, ref performList);
            // Compressors are only collected here; removal waits until after both loops, so
            // neither dictionary changes while it is being enumerated.
            foreach (var compressor in data.Compressors.Values)
            {
                if (performList.TryGetValue(compressor.bks_idx, out var perfData))
                {
                    compressor.data = perfData;
                    // A compressor that has performance data but no power supply is kept only if
                    // its type is OPEN.
                    if (compressor.powerSupply == null && perfData.comp_typ != CompressorType.OPEN)
                    {
                        badCompressors.Add(compressor);
                    }
                    else
                    {
                        foreach (var env2 in perfData.envelopeList)
                        {
                            // Envelopes belong to the performance record, so compressors with the
                            // same bks_idx share them, and the last compressor processed, hidden
                            // ones included, sets isPressure and the nominal speed.
                            env2.isPressure = compressor.isTL();
                            if (compressor.isOpen())
                            {
                                env2.MotorNominalSpeedAt50Hz = 1450;
                            }
                            else
                            {
                                // Nominal speed at 50 Hz is 1450 for open compressors and 3000 for
                                // synchronous motors. Otherwise it is 2900 divided by the pole
                                // pairs, so 2 pole pairs give 1450; a missing native motor code or
                                // one with fewer than two poles counts as one pole pair.
                                env2.MotorNominalSpeedAt50Hz = compressor.NativeMotorCode?.isSync != true ? 2900 / Math.Max(compressor.NativeMotorCode?.polePairs ?? 1, 1) : 3000;
                            }
                        }

                        // The records named by id_66or50 and id_33 become loaded66 and loaded33;
                        // id_33 is only looked at when id_66or50 is non-zero.
                        if (compressor.id_66or50 != 0)
                        {
                            if (performList.TryGetValue(compressor.id_66or50, out var loaded66))
                            {
                                compressor.loaded66 = loaded66;
                            }
                            if (compressor.id_33 != 0)
                            {
                                if (performList.TryGetValue(compressor.id_33, out var loaded33))
                                {
                                    compressor.loaded33 = loaded33;
                                }
                            }
                        }
                    }
                }
                else
                {
                    badCompressors.Add(compressor);
                }
            }

            // Same linking for hidden compressors. Here id_66or50 is tested with > 0, which equals
            // != 0 for these unsigned ids, and id_33 is looked up without a zero check; that
            // lookup just misses, because performList never holds key 0.
            foreach (var cp in hidden.Values)
            {
                if (performList.TryGetValue(cp.bks_idx, out var perf))
                {
                    cp.data = perf;
                    if (cp.powerSupply == null && perf.comp_typ != CompressorType.OPEN)
                    {
                        hideCompressors.Add(cp);
                    }
                    else
                    {
                        foreach (var env3 in perf.envelopeList)
                        {
                            env3.isPressure = cp.isTL();
                            if (cp.isOpen())
                            {
                                env3.MotorNominalSpeedAt50Hz = 1450;
                            }
                            else
                            {
                                env3.MotorNominalSpeedAt50Hz = cp.NativeMotorCode?.isSync != true ? 2900 / Math.Max(cp.NativeMotorCode?.polePairs ?? 1, 1) : 3000;
                            }
                        }
                        if (cp.id_66or50 > 0)
                        {
                            if (performList.TryGetValue(cp.id_66or50, out perf))
                            {
                                cp.loaded66 = perf;
                            }

                            if (performList.TryGetValue(cp.id_33, out perf))
                            {
                                cp.loaded33 = perf;
                            }
                        }
                    }
                }
                else
                {
                    hideCompressors.Add(cp);
                }
            }

            // Envelope points need the envelopes that CreateEnvelopes built above.
            if (loaded)
            {
                loaded = ReadEnvelopeData(performList, data);
            }

            if (loaded)
            {
                // Each envelope whose header control code marks a special role is assigned to one
                // property; if two envelopes share a role, the later one in the list wins. These
                // are then taken out of envelopeList so it holds only the remaining envelopes, and
                // invalid envelopes are dropped last, after their points are loaded.
                foreach (var per in performList.Values)
                {
                    foreach (var env in per.envelopeList)
                    {
                        if (env.header.control == 7)
                        {
                            per.MaximumSuperheatEnvelope = env;
                        }
                        else if (env.header.control == 5 || env.header.control == 21)
                        {
                            per.maxPowLine = env;
                        }
                        else if (env.header.control == 27 || env.header.control == 43)
                        {
                            per.ControlledDischargeEnvelope = env;
                        }
                        else if (env.header.control == 17)
                        {
                            per.WorkingLimitEnvelope = env;
                        }
                    }

                    if (per.MaximumSuperheatEnvelope != null && per.envelopeList.Contains(per.MaximumSuperheatEnvelope))
                    {
                        per.envelopeList.Remove(per.MaximumSuperheatEnvelope);
                    }
                    if (per.maxPowLine != null && per.envelopeList.Contains(per.maxPowLine))
                    {
                        per.envelopeList.Remove(per.maxPowLine);
                    }
                    if (per.ControlledDischargeEnvelope != null && per.envelopeList.Contains(per.ControlledDischargeEnvelope))
                    {
                        per.envelopeList.Remove(per.ControlledDischargeEnvelope);
                    }
                    if (per.WorkingLimitEnvelope != null && per.envelopeList.Contains(per.WorkingLimitEnvelope))
                    {
                        per.envelopeList.Remove(per.WorkingLimitEnvelope);
                    }

                    per.envelopeList.RemoveAll(Envelope.isInvalid);
                }
            }

            foreach (var bc in badCompressors)
            {
                data.Compressors.Remove(bc.index);
            }
            // This removes them only from hidden, before ReadTandems and ReadCondensingUnits
            // search it; data.HiddenCompressors still holds them.
            foreach (var bh in hideCompressors)
            {
                hidden.Remove(bh.index);
            }
            return loaded;
        }

        /// <summary>
        /// Builds up to six envelopes per performance record, one for each slot whose envelope-type
        /// id is positive and known. With a positive speed, only even slots 0, 2 and 4 become
        /// VariableEnvelopes and odd slots are ignored; with speed 0, every known slot becomes a
        /// plain Envelope. The slot number becomes the envelope's number, which ReadEnvelopeData
        /// uses to place points, and the unit read for that slot becomes its units.
        /// </summary>
        private void CreateEnvelopes(IDataContainer data, ref Dictionary<int, PerformanceData> performList)
        {
            foreach (var perfData in performList.Values)
            {
                bool isCapacityControlOn = false;
                if (perfData.CapControlData != null)
                {
                    // Capacity control counts as on only for method1; a record with no rpmdata row
                    // has no CapControlData and stays off.
                    isCapacityControlOn = perfData.CapControlData.CapControlKind == CapControlMethod.method1;
                }

                for (int i = 0; i < 6; i++)
                {
                    if (perfData.envHeaderIndexes[i] > 0)
                    {
                        var envHeader = GetEnvelopeHeader(perfData.envHeaderIndexes[i], data);
                        if (envHeader != null)
                        {
                            if (perfData.speed > 0)
                            {
                                if (i % 2 == 0)
                                {
                                    var envelope = new VariableEnvelope(envHeader, i, perfData.speed, isCapacityControlOn) { units = perfData.envUnits[i] };
                                    perfData.envelopeList.Add(envelope);
                                }
                            }
                            else
                            {
                                var envelope = new Envelope(envHeader, i) { units = perfData.envUnits[i] };
                                perfData.envelopeList.Add(envelope);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads envdata5.DWM in 15-byte records (index 2, sequence 1, smooth 2, Te 4, Tc 4,
        /// control 2); each row is a point added to an envelope of the performance record with that
        /// index. Rows for indexes not in performList are skipped by reading their remaining 13
        /// bytes.
        /// </summary>
        private bool ReadEnvelopeData(Dictionary<int, PerformanceData> performList, IDataContainer data)
        {
            bool loaded = true;

            BinaryReader bin = null;
            int RecordLength = 15;
            string path;
            path = _filepath + "envdata5.DWM";
            try
            {

                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        // 5 + 4 + 6 = 15 bytes; the version sits where data rows hold Te.
                        bin.ReadBytes(5);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(RecordLength - 9);
                        i += RecordLength;
                        bool versionValid = true;

                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["envdata5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["envdata5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["envdata5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["envdata5.DWM"] = "OK";
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        loaded = false;
                    }

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        if (performList.TryGetValue(index, out var perform))
                        {
                            var sequence = bin.ReadByte();
                            int smooth = bin.ReadInt16();
                            double Te = bin.ReadSingle();
                            double Tc = bin.ReadSingle();
                            int control = bin.ReadUInt16();
                            Envelope env = null;
                            int seq = sequence;
                            // With a positive control value, the sequence is rounded down to even:
                            // sequence 3 becomes 2 and 4 stays 4. Such points therefore join the
                            // even slot, where variable envelopes are built, while the point
                            // itself keeps the original sequence.
                            if (control > 0)
                            {
                                seq = 2 * (sequence / 2);
                            }
                            // There is no break, so if several envelopes share the number the last
                            // one gets the point; a point whose number matches no envelope is
                            // dropped.
                            foreach (var evn in perform.envelopeList)
                            {
                                if (evn.number == seq)
                                {
                                    env = evn;
                                }
                            }

                            if (env != null)
                            {
                                // Both temperatures are rounded to three decimals, so -10.12345
                                // becomes -10.123; the flag passed is true when smooth is 0.
                                var ep = new EnvPoint(Math.Round(Te * 1000) / 1000, Math.Round(Tc * 1000) / 1000,
                                    smooth == 0, 'N', sequence, control);
                                env.add(ep);
                            }
                        }
                        else
                        {
                            bin.ReadBytes(RecordLength - 2);
                        }

                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }
            return loaded;
        }

        /// <summary>
        /// Reads rpmdata.DWM in 324-byte records (index 2, control kind 2, then 40 doubles) and
        /// gives the matching performance record a CapacityControlObject. The first record is
        /// skipped with no version check, and rows for indexes not in performList skip their 320
        /// bytes of doubles.
        /// </summary>
        private bool ReadRPMData(Dictionary<int, PerformanceData> performList, IDataContainer data)
        {
            bool loaded = true;

            BinaryReader bin = null;
            int RecordLength = 324;
            string path;
            path = _filepath + "rpmdata.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        bin.ReadBytes(RecordLength);
                        i += RecordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        loaded = false;
                    }

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        int controlKind = bin.ReadInt16();
                        if (performList.TryGetValue(index, out var perfData))
                        {
                            double[] controlData = new double[40];
                            for (int j = 0; j < 40; j++)
                            {
                                controlData[j] = bin.ReadDouble();
                            }

                            // A later row for the same index replaces this object.
                            perfData.CapControlData = new CapacityControlObject(controlKind, controlData);

                            foreach (var env in perfData.envelopeList)
                            {
                                env.useRPM = controlKind == 1;
                            }
                        }
                        else
                        {
                            bin.ReadBytes(RecordLength - 4);
                        }

                        i += RecordLength;
                    }
                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                loaded = false;
            }
            return loaded;
        }
        /// <summary>
        /// Loads the condmod, ctrlset and condSysCh tables, then reads cond5.DWM in 267-byte
        /// records. For each row it picks a compressor, hidden ones first, builds the fan, CO2 data
        /// and system charge, and stores the unit under its index unless that key is taken. Rows
        /// with an unknown family or no matching compressor are skipped. If any of the three tables
        /// fails, no unit is read.
        /// </summary>
        private bool ReadCondensingUnits(IDataContainer data, Dictionary<int, Compressor> hidden)
        {
            if (!ReadCondModData(out var condMods) ||
                !ReadControllerSettingsTableData(out var controllerSettings) ||
                !ReadCondSysCharge(out var condSysCharges))
            {
                return false;
            }

            var RecordLength = 267;
            var path = _filepath + "cond5.DWM";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    var bin = new BinaryReader(outPut);

                    long length = b.Length;
                    long i = 0;

                    try
                    {
                        // 52 + 4 + 211 = 267 bytes; the version sits where data rows hold maxCond.
                        bin.ReadBytes(52);
                        double version = bin.ReadSingle();
                        bin.ReadBytes(RecordLength - 56);

                        var versionValid = true;
                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["cond5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["cond5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["cond5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["cond5.DWM"] = "OK";
                        }

                        i += RecordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        return false;
                    }

                    while (i + RecordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        var cuName = ReadVbString(bin, 25);
                        bin.ReadByte(); // Unknown spare byte
                        // Unit families are the 'U' rows of header5.DWM stored with a 1000 offset,
                        // so a family value of 34 becomes 1034.
                        var family = bin.ReadInt16() + 1000;
                        var compIdx = bin.ReadUInt16();
                        byte[] mc = new byte[20];
                        for (int j = 0; j < 20; j++)
                        {
                            mc[j] = bin.ReadByte();
                        }
                        var maxCond = bin.ReadSingle();
                        var minEvap = bin.ReadSingle();
                        var idUra = bin.ReadUInt16();
                        var idDraw2 = bin.ReadUInt16();
                        var idDraw3 = bin.ReadUInt16();
                        var idPhoR = bin.ReadUInt16();
                        var introText = ReadVbString(bin, 40);
                        bin.ReadUInt16();
                        var usedInIde = bin.ReadByte();
                        var gasCoolerPressure = (double)bin.ReadSingle();
                        // A positive pressure gets 1.01 added, so 90.0 becomes 91.01; zero and
                        // negative values stay as read.
                        if (gasCoolerPressure > 0.0)
                        {
                            gasCoolerPressure += 1.01;
                        }

                        var idDwRange = bin.ReadUInt16();
                        var stdCond = ReadVbString(bin, 35);
                        int sysDesignCode = bin.ReadByte();
                        var unsInVol = (char)bin.ReadByte();
                        var cuType = bin.ReadByte();
                        var condSys = bin.ReadSingle();
                        var spareParts = ReadVbString(bin, 100);
                        var oilType = bin.ReadByte();
                        var uper_idx = bin.ReadUInt16();
                        var u_sstep = bin.ReadSingle();
                        var uDataBase = bin.ReadByte();

                        var co2Data = new Co2UnitData() {
                            LiqReceiverPressure = condSys,
                            SwitchPointTemperature = u_sstep
                        };

                        var fam = GetFamily(family, data);
                        // Compressors are matched by nonUniqueId, not by index. Hidden
                        // compressors, including the tandems built by ReadTandems, are tried
                        // first.
                        var comp = hidden
                            .Where(c => c.Value.nonUniqueId == compIdx)
                            .Select(c => c.Value)
                            .FirstOrDefault();

                        if (comp == null)
                        {
                            // For family 1034, visible compressors whose model name starts with
                            // "D" are preferred, then those whose family is PreviousGen. Other
                            // families prefer compressors whose brand is not 'D' and whose name
                            // does not start with "D". Every entry in data.Compressors has a
                            // family, since ReadCompressors sends the rest to hidden, so family
                            // can be read without a null check.
                            if (fam?.index == 1034)
                            {
                                comp = data.Compressors
                                    .Where(c => c.Value.nonUniqueId == compIdx && c.Value.modelName.StartsWith("D"))
                                    .Select(c => c.Value)
                                    .FirstOrDefault();

                                if (comp == null)
                                {
                                    comp = data.Compressors
                                       .Where(c => c.Value.nonUniqueId == compIdx && c.Value.family.CategoryType == CategoryType.PreviousGen)
                                       .Select(c => c.Value)
                                       .FirstOrDefault();
                                }
                            }
                            else
                            {
                                comp = data.Compressors
                                    .Where(c => c.Value.nonUniqueId == compIdx && c.Value.family.brand != 'D' && !c.Value.modelName.StartsWith("D"))
                                    .Select(c => c.Value)
                                    .FirstOrDefault();
                            }
                        }

                        // Last resort: any visible compressor with that nonUniqueId. Each step
                        // takes the first match in the dictionary's enumeration order.
                        if (comp == null)
                        {
                            comp = data.Compressors
                                .Where(c => c.Value.nonUniqueId == compIdx)
                                .Select(c => c.Value)
                                .FirstOrDefault();
                        }

                        if (fam != null && comp != null)
                        {
                            Fan fan;
                            // Only CO2 units, cuType 1, copy the condmod.DWM equations matched by
                            // idUra, and the record's maxCond is also stored as
                            // AuxiliaryPowerLoss.
                            if (cuType == 1)
                            {
                                var condMod = condMods.FirstOrDefault(c => c.IdUra == idUra);
                                if (condMod != null)
                                {
                                    co2Data.DeltaTMinSpeedConstantTerm = condMod.DeltaTMinSpeedConstantTerm;
                                    co2Data.DeltaTMinSpeedFirstDegreeTermCoeff = condMod.DeltaTMinSpeedFirstDegreeTermCoeff;
                                    co2Data.FunctionMinSpeed = (int)condMod.MinSpeedOfFunction;
                                    co2Data.DeltaTMaxSpeedConstantTerm = condMod.DeltaTMaxSpeedConstantTerm;
                                    co2Data.DeltaTMaxSpeedFirstDegreeTermCoeff = condMod.DeltaTMaxSpeedFirstDegreeTermCoeff;
                                    co2Data.FunctionMaxSpeed = (int)condMod.MaxSpeedOfFunction;
                                    co2Data.P2EquConstantTerm = condMod.GasCoolerPressEquCoeffs[0];
                                    co2Data.P2EquFirstDegreeTermCoeff = condMod.GasCoolerPressEquCoeffs[1];
                                    co2Data.P2EquSecondDegreeTermCoeff = condMod.GasCoolerPressEquCoeffs[2];
                                    co2Data.P2EquThirdDegreeTermCoeff = condMod.GasCoolerPressEquCoeffs[3];
                                    co2Data.MaxGasCoolerPressure = condMod.MaxGasCoolerPressAbs;
                                    co2Data.MinTranscriticalGasCoolerPressure = condMod.MinGasCoolerTransPressAbs;
                                    co2Data.FanPowEqufanAOConstantTerm = condMod.FanPowerCoeffs[0];
                                    co2Data.FanPowEqufanAO1DegreeTermCoeff = condMod.FanPowerCoeffs[1];
                                    co2Data.FanPowEqufanAO2DegreeTermCoeff = condMod.FanPowerCoeffs[2];
                                    co2Data.FanPowEqufanAO3DegreeTermCoeff = condMod.FanPowerCoeffs[3];
                                    co2Data.FanMaxSpeed = (int)condMod.FanMaxSpeed;
                                    co2Data.AUEquReynoldsCoefficient = condMod.ReynoldsCoefficient;
                                    co2Data.AUEquReynoldsExponent = condMod.ReynoldsExponent;
                                    co2Data.AUEqufanAOExponent = condMod.FanAOExponent;
                                    co2Data.AuxiliaryPowerLoss = maxCond;
                                    co2Data.GasCoolerSubcooling = condMod.GasCoolerSubcooling;
                                }
                            }

                            // Units whose compressor IsNewCoolMediumTemp get a ControlledFan, with
                            // the power coefficients passed from the third-degree term down to the
                            // constant. Without a ctrlset.DWM entry for idUra, it uses an empty
                            // table and a maximum relative speed of 0.0. For units that are not
                            // cuType 1, or have no condmod row, the fan values come from co2Data,
                            // in which only the two values read from this record are set.
                            if (comp.IsNewCoolMediumTemp)
                            {
                                var cs = controllerSettings.FirstOrDefault(t => t.IdUra == idUra);
                                var table = cs?.Table ?? new ControllerSettingsTable();

                                fan = new ControlledFan(co2Data.FanMaxSpeed,
                                    new[]
                                    {
                                        co2Data.FanPowEqufanAO3DegreeTermCoeff,
                                        co2Data.FanPowEqufanAO2DegreeTermCoeff,
                                        co2Data.FanPowEqufanAO1DegreeTermCoeff,
                                        co2Data.FanPowEqufanAOConstantTerm,
                                    },
                                    minEvap,
                                    new FanControllerSettings(cs?.MaxRelativeSpeed ?? 0.0, co2Data.SwitchPointTemperature, table)
                                );
                            }
                            else
                            {
                                fan = new Fan(minEvap);
                            }

                            // cuType 1 maps to CO2 (a gas-cooler unit), 2 to Cascade, and anything
                            // else to Normal.
                            var cu = new CondensingUnit(cuName, index, comp, maxCond, fan, idUra, idDraw2, idDraw3, idPhoR,
                                introText, usedInIde, gasCoolerPressure, idDwRange, stdCond, sysDesignCode, unsInVol,
                                cuType == 1 ? CuType.CO2 : (cuType == 2 ? CuType.Cascade : CuType.Normal),
                                spareParts, oilType);
                            cu.Co2Data = co2Data;
                            cu.Drawing2d = GetDrawing(cu.idDraw2d, data);
                            cu.Drawing3d = GetDrawing(cu.idDraw3d, data);
                            cu.PhotoRealismDrawing = GetDrawing(cu.idDrawPr, data);
                            cu.family = fam;
                            cu.appRange = comp.appRange;
                            // systemDesignCode is set after construction from the record's final
                            // byte.
                            cu.systemDesignCode = uDataBase;
                            // uper_idx names a performList entry from ReadPerfData; an index with
                            // no entry leaves u_data unset.
                            if (uper_idx > 0)
                            {
                                cu.uperf_id = uper_idx;
                                if (performList.TryGetValue(cu.uperf_id, out var pd))
                                {
                                    cu.u_data = pd;
                                }
                            }

                            // System charge rows are matched on their first field against the unit
                            // index, and the first match wins.
                            var systemCharge = condSysCharges.Where(s => s.IdCun == index).FirstOrDefault();
                            if (systemCharge != null)
                            {
                                cu.SystemCharge = new SystemCharge(systemCharge.MinCharge, systemCharge.FreeVolumeLPS, systemCharge.FreeVolumeHPS,
                                    systemCharge.CondenserVolume, systemCharge.CondensingLineVolume, systemCharge.LiquidLineVolume, systemCharge.ReceiverVolume);
                            }

                            for (int k = 0; k < 20; k++)
                            {
                                var motorCode = GetMotorCode(mc[k], data);
                                if (motorCode != null)
                                {
                                    cu.MotorCodes.Add(motorCode);
                                }
                            }

                            // The first unit with a given index is kept. HLR units created earlier
                            // hold negative keys, so they never meet these unsigned indexes, apart
                            // from a compressor with index 0.
                            try
                            {
                                if (!data.CondensingUnits.ContainsKey(cu.index))
                                {
                                    data.CondensingUnits.Add(cu.index, cu);
                                }
                            }
                            catch (System.ArgumentException e)
                            {
                                e.ToDebugLog();
                            }
                        }

                        i += RecordLength;
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads ctrlset.DWM in 26-byte rows (idUra 2, maximum relative speed 8, ambient 4,
        /// compressor speed 4, fan speed 8), skipping the first record. It folds each idUra's rows
        /// into a grid of fan speeds by ambient and relative compressor speed. A malformed group
        /// throws inside the second try, so the method returns false and ReadCondensingUnits reads
        /// no units.
        /// </summary>
        private bool ReadControllerSettingsTableData(out List<NormalisedControllerSettings> normalisedData)
        {
            normalisedData = new List<NormalisedControllerSettings>();
            
            var data = new List<ControllerSettingsDataRow>();

            var recordLength = 26;
            try
            {
                var bytes = File.ReadAllBytes(_filepath + "ctrlset.DWM");
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    var bin = new BinaryReader(stream);

                    long length = bytes.Length;
                    long i = 0;

                    try
                    {
                        bin.ReadBytes(recordLength);
                        i += recordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        return false;
                    }

                    while (i + recordLength <= length)
                    {
                        var idUra = bin.ReadUInt16();
                        var maxRelativeSpeed = bin.ReadDouble();
                        var ambient = (double)bin.ReadSingle();
                        var relCompSpeed = (double)bin.ReadSingle();
                        var relFanSpeed = bin.ReadDouble();
                        data.Add(new ControllerSettingsDataRow
                        {
                            IdUra = idUra,
                            MaxRelativeSpeed = maxRelativeSpeed,
                            Ambient = ambient,
                            RelCompSpeed = relCompSpeed,
                            RelFanSpeed = relFanSpeed
                        });

                        i += recordLength;
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }

            try
            {
                var ids = data.Select(d => d.IdUra).Distinct().ToArray();
                foreach (var id in ids)
                {
                    var table = data.Where(d => d.IdUra == id).ToArray();
                    var ambients = table.Select(d => d.Ambient).Distinct().ToArray();
                    var compressorSpeeds = table.Select(d => d.RelCompSpeed).Distinct().ToArray();
                    var maxControllerSpeeds = table.Select(d => d.MaxRelativeSpeed).Distinct().ToArray();
                    // The rows have to form a full grid with a single maximum speed: 3 ambients by
                    // 4 compressor speeds need exactly 12 rows, so 11 or 13 rows for that grid
                    // fail.
                    if (ambients.Length * compressorSpeeds.Length != table.Length || maxControllerSpeeds.Length != 1)
                    {
                        throw new Exception($"Invalid data in ctrlset.DWM for idUra: {id}");
                    }

                    var fanSpeedsPerRow = new double[ambients.Length][];
                    // Each grid row holds one ambient's fan speeds in file order. These line up
                    // with compressorSpeeds, which is in first-appearance order, only if every
                    // ambient lists the speeds in the same order. ToArray runs the query during
                    // this iteration, so it sees the current i.
                    for (int i = 0; i < ambients.Length; i++)
                    {
                        fanSpeedsPerRow[i] = table
                            .Where(d => d.Ambient.Equals(ambients[i]))
                            .Select(d => d.RelFanSpeed).ToArray();
                    }

                    normalisedData.Add(new NormalisedControllerSettings
                    {
                        IdUra = id,
                        MaxRelativeSpeed = maxControllerSpeeds[0],
                        Table = new ControllerSettingsTable(ambients, compressorSpeeds, fanSpeedsPerRow)
                    });
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads condmod.DWM in 44-byte rows (idUra 2, equation code 2, maximum and minimum limit 4
        /// each, four doubles), skipping the first record. It merges each idUra's rows into one
        /// NormalisedCondMod by equation code. Codes above 5 are ignored, and a later row with the
        /// same code overwrites the fields an earlier one set.
        /// </summary>
        private bool ReadCondModData(out List<NormalisedCondMod> condMods)
        {
            condMods = new List<NormalisedCondMod>();

            var data = new List<CondMod>();

            var recordLength = 44;
            try
            {
                var bytes = File.ReadAllBytes(_filepath + "condmod.DWM");
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    var bin = new BinaryReader(stream);

                    long length = bytes.Length;
                    long i = 0;

                    try
                    {
                        bin.ReadBytes(recordLength);
                        i += recordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        return false;
                    }

                    while (i + recordLength <= length)
                    {
                        var idUra = bin.ReadUInt16();
                        var equationCode = bin.ReadUInt16();
                        var fctMaxLimit = (double)bin.ReadSingle();
                        var fctMinLimit = (double)bin.ReadSingle();
                        var equTermsNotVariable = new double[4];
                        for (int j = 0; j < 4; j++)
                        {
                            equTermsNotVariable[j] = bin.ReadDouble();
                        }
                        data.Add(new CondMod
                        {
                            IdUra = idUra,
                            EquationCode = equationCode,
                            FctMaxLimit = fctMaxLimit,
                            FctMinLimit = fctMinLimit,
                            EquTermsNotVariable = equTermsNotVariable
                        });

                        i += recordLength;
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }

            try
            {
                var ids = data.Select(d => d.IdUra).Distinct().ToArray();
                foreach (var id in ids)
                {
                    var normalised = new NormalisedCondMod(id);

                    var rows = data.Where(d => d.IdUra == id).ToArray();
                    foreach (var row in rows)
                    {
                        switch (row.EquationCode)
                        {
                            case 0:
                                normalised.DeltaTMinSpeedConstantTerm = row.EquTermsNotVariable[0];
                                normalised.DeltaTMinSpeedFirstDegreeTermCoeff = row.EquTermsNotVariable[1];
                                normalised.MinSpeedOfFunction = row.FctMinLimit;
                                break;
                            case 1:
                                normalised.DeltaTMaxSpeedConstantTerm = row.EquTermsNotVariable[0];
                                normalised.DeltaTMaxSpeedFirstDegreeTermCoeff = row.EquTermsNotVariable[1];
                                normalised.MaxSpeedOfFunction = row.FctMaxLimit;
                                break;
                            // Code 2 sets the gas cooler subcooling to 3.0, while code 5 reads it
                            // from the third term, so whichever of the two rows comes later
                            // decides it; a code 5 row with 2.5 followed by a code 2 row leaves
                            // 3.0.
                            case 2:
                                normalised.GasCoolerPressEquCoeffs = row.EquTermsNotVariable;
                                normalised.MinGasCoolerTransPressAbs = row.FctMinLimit;
                                normalised.MaxGasCoolerPressAbs = row.FctMaxLimit;
                                normalised.GasCoolerSubcooling = 3.0;
                                break;
                            case 3:
                                normalised.FanPowerCoeffs = row.EquTermsNotVariable;
                                normalised.FanMaxSpeed = row.FctMaxLimit;
                                break;
                            case 4:
                                normalised.ReynoldsCoefficient = row.EquTermsNotVariable[0];
                                normalised.ReynoldsExponent = row.EquTermsNotVariable[1];
                                normalised.FanAOExponent = row.EquTermsNotVariable[2];
                                break;
                            case 5:
                                normalised.GasCoolerSubcooling = row.EquTermsNotVariable[2];
                                // The third term is zeroed after being read as subcooling, and the
                                // same array becomes the pressure coefficients, so the
                                // second-degree pressure term that ReadCondensingUnits reads is 0.
                                row.EquTermsNotVariable[2] = 0.0;
                                normalised.GasCoolerPressEquCoeffs = row.EquTermsNotVariable;
                                normalised.MinGasCoolerTransPressAbs = row.FctMinLimit;
                                normalised.MaxGasCoolerPressAbs = row.FctMaxLimit;
                                break;
                        }
                    }

                    condMods.Add(normalised);
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads condSysCh.DWM in 34-byte rows (id 2, minimum charge 8, six singles), skipping the
        /// first record. Rows are kept in file order without grouping, and ReadCondensingUnits
        /// takes the first row whose id equals a unit's index.
        /// </summary>
        private bool ReadCondSysCharge(out List<CondSystemCharge> condSysCharges)
        {
            condSysCharges = new List<CondSystemCharge>();

            var recordLength = 34;
            try
            {
                var bytes = File.ReadAllBytes(_filepath + "condSysCh.DWM");
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    var bin = new BinaryReader(stream);

                    long length = bytes.Length;
                    long i = 0;

                    try
                    {
                        bin.ReadBytes(recordLength);
                        i += recordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        return false;
                    }

                    while (i + recordLength <= length)
                    {
                        var idUra = bin.ReadUInt16();
                        var minCharge = bin.ReadDouble();
                        var freeVolumeLPS = (double)bin.ReadSingle();
                        var freeVolumeHPS = (double)bin.ReadSingle();
                        var condenserVol = (double)bin.ReadSingle();
                        // After the condensing line volume, the file holds the receiver volume and
                        // then the liquid line volume; the initializer maps them by name.
                        var condensingLnVol = bin.ReadSingle();
                        var receiverVol = bin.ReadSingle();
                        var liquidLineVol = bin.ReadSingle();
                        condSysCharges.Add(new CondSystemCharge
                        {
                            IdCun = idUra,
                            MinCharge = minCharge,
                            FreeVolumeLPS = freeVolumeLPS,
                            FreeVolumeHPS = freeVolumeHPS,
                            CondenserVolume = condenserVol,
                            CondensingLineVolume = condensingLnVol,
                            ReceiverVolume = receiverVol,
                            LiquidLineVolume = liquidLineVol,
                        });

                        i += recordLength;
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reads the technical headers, then the compressor and condensing unit technical items and
        /// the accessories, and attaches them. Must come after ReadCompressors, ReadCondensingUnits
        /// and ReadObbemexModels, and before ReadObbemexTechnicalData, which looks up TechHeaders.
        /// </summary>
        private bool ReadTechnicalData(IDataContainer data)
        {
            BinaryReader bin = null;
            bool loaded = true;
            int recordLength;
            string path;
            path = _filepath + "header25.DWM";

            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);
                    long length = b.Length;
                    long i = 0;

                    // header25.DWM rows are 4 bytes: index 2, kind 1, type 1, and the first record
                    // is skipped. If adding a header throws, the outer catch returns false before
                    // any technical item is read.
                    recordLength = 4;
                    try
                    {
                        bin.ReadBytes(recordLength);
                        i += recordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        return false;
                    }

                    while (i + recordLength <= length)
                    {
                        int index = bin.ReadUInt16();
                        char kind = (char)bin.ReadByte();
                        char type = (char)bin.ReadByte();
                        var header = new TechHeader(index, kind, type);
                        data.TechHeaders.Add(index, header);
                        i += recordLength;
                    }
                    bin.Close();
                }

                // Items are grouped per file into dictionaries keyed by item.Index. The header's
                // IdType decides which compressor field that Index is later matched against: 'C'
                // against nonUniqueId, 'M' against elecInd and 'R' against mechInd.
                var compElecLst = new Dictionary<int, List<TechItem>>();
                var compMechLst = new Dictionary<int, List<TechItem>>();
                var compInclSocLst = new Dictionary<int, List<TechItem>>();
                var compSocLst = new Dictionary<int, List<TechItem>>();

                var compInclElecLst = new Dictionary<int, List<TechItem>>();
                var compInclMechLst = new Dictionary<int, List<TechItem>>();

                recordLength = 73;
                path = _filepath + "compTech5.DWM";
                bin = null;

                b = File.ReadAllBytes(path);
                using (MemoryStream outPut = new MemoryStream(b))
                {
                    bin = new BinaryReader(outPut);
                    long length = b.Length;
                    long i = 0;


                    try
                    {
                        // 69 + 4 = 73 bytes; the version sits where data rows hold the
                        // multiplication factor.
                        bin.ReadBytes(recordLength - 4);
                        double version = bin.ReadSingle();

                        bool versionValid = true;
                        if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                        {
                            data.VersionInfo.DataFileVersionStatus["comptech5.DWM"] = "InvalidVersion";
                            data.VersionInfo.IsInvalidVersion = true;
                            versionValid = false;
                        }

                        if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                        {
                            data.VersionInfo.IsInvalidKey = true;
                            data.VersionInfo.DataFileKeyStatus["comptech5.DWM"] = "InvalidKey";
                            versionValid = false;
                        }

                        if (version < 45903.9999)
                        {
                            data.VersionInfo.IsInvalidVersion = true;
                            data.VersionInfo.DataFileVersionStatus["comptech5.DWM"] = "InvalidVersion";
                            versionValid = false;
                        }

                        if (versionValid)
                        {
                            data.VersionInfo.DataFileKeyStatus["comptech5.DWM"] = "OK";
                        }
                        i += recordLength;
                    }
                    catch (Exception ex)
                    {
                        ex.ToDebugLog();
                        return false;
                    }

                    // counter starts at 1 for the first data row and is passed to each item.
                    int counter = 0;

                    while (i + recordLength <= length)
                    {
                        counter++;
                        int nonUniqueId = bin.ReadUInt16();
                        int headerIndex = bin.ReadUInt16();
                        string itemValue = ReadVbString(bin, 65);
                        double multiplicationFactor = bin.ReadSingle();
                        if (data.TechHeaders.ContainsKey(headerIndex))
                        {
                            var header = data.TechHeaders[headerIndex];

                            if (header != null)
                            {
                                var item = new TechItem(nonUniqueId, itemValue, header.TechKind, 'C', multiplicationFactor, 0,
                                    header, counter);
                                // Kind 'E' or 'e' items end up in ElectricalData and kind 'M' or
                                // 'm' items in MechanicalData; items of other kinds are read but
                                // not kept.
                                switch (header.TechKind)
                                {
                                    case 'E':
                                    case 'e':
                                        switch (item.Header.IdType)
                                        {
                                            case 'C':
                                                if (!compInclElecLst.ContainsKey(item.Index))
                                                {
                                                    compInclElecLst[item.Index] = new List<TechItem>();
                                                }
                                                compInclElecLst[item.Index].Add(item);
                                                break;
                                            case 'M':
                                                if (!compInclMechLst.ContainsKey(item.Index))
                                                {
                                                    compInclMechLst[item.Index] = new List<TechItem>();
                                                }
                                                compInclMechLst[item.Index].Add(item);
                                                break;
                                            case 'R':
                                                if (!compInclSocLst.ContainsKey(item.Index))
                                                {
                                                    compInclSocLst[item.Index] = new List<TechItem>();
                                                }
                                                compInclSocLst[item.Index].Add(item);
                                                break;
                                        }
                                        break;
                                    case 'M':
                                    case 'm':
                                        switch (item.Header.IdType)
                                        {
                                            case 'C':
                                                if (!compElecLst.ContainsKey(item.Index))
                                                {
                                                    compElecLst[item.Index] = new List<TechItem>();
                                                }
                                                compElecLst[item.Index].Add(item);
                                                break;
                                            case 'M':
                                                if (!compMechLst.ContainsKey(item.Index))
                                                {
                                                    compMechLst[item.Index] = new List<TechItem>();
                                                }
                                                compMechLst[item.Index].Add(item);
                                                break;
                                            case 'R':
                                                if (!compSocLst.ContainsKey(item.Index))
                                                {
                                                    compSocLst[item.Index] = new List<TechItem>();
                                                }
                                                compSocLst[item.Index].Add(item);
                                                break;
                                        }
                                        break;
                                }
                            }
                        }

                        i += recordLength;
                    }
                    bin.Close();
                }

                var condElecLst = new Dictionary<int, List<TechItem>>();
                var condMechLst = new Dictionary<int, List<TechItem>>();
                var condSocLst = new Dictionary<int, List<TechItem>>();

                var condTubeDiameterLst = new Dictionary<int, List<TechItem>>();
                var condDesignPressure = new Dictionary<int, List<TechItem>>();

                var condInclElecLst = new Dictionary<int, List<TechItem>>();
                var condInclMechLst = new Dictionary<int, List<TechItem>>();
                var condInclSocLst = new Dictionary<int, List<TechItem>>();
                var condMinRSys = new Dictionary<int, List<TechItem>>();
                // recordLength still holds 73 from compTech5.DWM, so this sets it to 43, the
                // condTech5.DWM record size of 2 + 2 + 35 + 4.
                if (recordLength > 43)
                {
                    recordLength = 43;
                }
                path = _filepath + "condTech5.DWM";
                bin = null;
                try
                {
                    b = File.ReadAllBytes(path);
                    using (MemoryStream outPut = new MemoryStream(b))
                    {
                        bin = new BinaryReader(outPut);
                        long length = b.Length;
                        long i = 0;

                        try
                        {
                            bin.ReadBytes(recordLength - 4);
                            double version = bin.ReadSingle();

                            bool versionValid = true;
                            if (Math.Abs((int)version) != Math.Abs(data.VersionInfo.DataVersion))
                            {
                                data.VersionInfo.DataFileVersionStatus["condtech5.DWM"] = "InvalidVersion";
                                data.VersionInfo.IsInvalidVersion = true;
                                versionValid = false;
                            }

                            if (data.VersionInfo.KeyFileExists && data.VersionInfo.DataFilesRequireKey && Math.Abs((int)version) != Math.Abs(data.VersionInfo.KeyVersion))
                            {
                                data.VersionInfo.IsInvalidKey = true;
                                data.VersionInfo.DataFileKeyStatus["condtech5.DWM"] = "InvalidKey";
                                versionValid = false;
                            }

                            if (version < 45903.9999)
                            {
                                data.VersionInfo.IsInvalidVersion = true;
                                data.VersionInfo.DataFileVersionStatus["condtech5.DWM"] = "InvalidVersion";
                                versionValid = false;
                            }

                            if (versionValid)
                            {
                                data.VersionInfo.DataFileKeyStatus["condtech5.DWM"] = "OK";
                            }
                            i += recordLength;
                        }
                        catch (Exception ex)
                        {
                            ex.ToDebugLog();
                            return false;
                        }

                        int counter = 0;

                        while (i + recordLength <= length)
                        {
                            counter++;
                            int nonUniqueId = bin.ReadUInt16();
                            int headerIndex = bin.ReadUInt16();
                            string itemValue = ReadVbString(bin, 35);
                            double multiplicationFactor = bin.ReadSingle();
                            if (data.TechHeaders.ContainsKey(headerIndex))
                            {
                                var header = data.TechHeaders[headerIndex];

                                if (header != null)
                                {
                                    var item = new TechItem(nonUniqueId, itemValue, header.TechKind, 'U', multiplicationFactor,
                                        0, header, counter);
                                    // Besides E and M, unit items also accept kinds D, P and R,
                                    // which go to tube diameter, design pressure and minimum
                                    // required system data.
                                    switch (header.TechKind)
                                    {
                                        case 'E':
                                        case 'e':
                                            switch (item.Header.IdType)
                                            {
                                                case 'C':
                                                    if (!condInclElecLst.ContainsKey(item.Index))
                                                    {
                                                        condInclElecLst[item.Index] = new List<TechItem>();
                                                    }
                                                    condInclElecLst[item.Index].Add(item);
                                                    break;
                                                case 'M':
                                                    if (!condInclMechLst.ContainsKey(item.Index))
                                                    {
                                                        condInclMechLst[item.Index] = new List<TechItem>();
                                                    }
                                                    condInclMechLst[item.Index].Add(item);
                                                    break;
                                                case 'R':
                                                    if (!condInclSocLst.ContainsKey(item.Index))
                                                    {
                                                        condInclSocLst[item.Index] = new List<TechItem>();
                                                    }
                                                    condInclSocLst[item.Index].Add(item);
                                                    break;
                                            }
                                            break;
                                        case 'M':
                                        case 'm':
                                            switch (item.Header.IdType)
                                            {
                                                case 'C':
                                                    if (!condElecLst.ContainsKey(item.Index))
                                                    {
                                                        condElecLst[item.Index] = new List<TechItem>();
                                                    }
                                                    condElecLst[item.Index].Add(item);
                                                    break;
                                                case 'M':
                                                    if (!condMechLst.ContainsKey(item.Index))
                                                    {
                                                        condMechLst[item.Index] = new List<TechItem>();
                                                    }
                                                    condMechLst[item.Index].Add(item);
                                                    break;
                                                case 'R':
                                                    if (!condSocLst.ContainsKey(item.Index))
                                                    {
                                                        condSocLst[item.Index] = new List<TechItem>();
                                                    }
                                                    condSocLst[item.Index].Add(item);
                                                    break;
                                            }
                                            break;
                                        case 'D':
                                        case 'd':
                                            if (!condTubeDiameterLst.ContainsKey(item.Index))
                                            {
                                                condTubeDiameterLst[item.Index] = new List<TechItem>();
                                            }
                                            condTubeDiameterLst[item.Index].Add(item);
                                            break;
                                        case 'P':
                                        case 'p':
                                            if (!condDesignPressure.ContainsKey(item.Index))
                                            {
                                                condDesignPressure[item.Index] = new List<TechItem>();
                                            }
                                            condDesignPressure[item.Index].Add(item);
                                            break;
                                        case 'R':
                                        case 'r':
                                            if (!condMinRSys.ContainsKey(item.Index))
                                            {
                                                condMinRSys[item.Index] = new List<TechItem>();
                                            }
                                            condMinRSys[item.Index].Add(item);
                                            break;
                                    }
                                }
                            }

                            i += recordLength;
                        }
                        bin.Close();
                    }
                }
                catch (Exception ex)
                {
                    ex.ToDebugLog();
                    return false;
                }

                var accIncLst = new Dictionary<int, List<TechItem>>();
                var accIncMechLst = new Dictionary<int, List<TechItem>>();
                var accIncSocLst = new Dictionary<int, List<TechItem>>();

                var accOptLst = new Dictionary<int, List<TechItem>>();
                var accOptMechLst = new Dictionary<int, List<TechItem>>();
                var accOptSocLst = new Dictionary<int, List<TechItem>>();

                // access5.DWM rows are 8 bytes: id 2, header 2, factor 2, product type 1 and an
                // included/optional flag 1; the first record is skipped.
                recordLength = 8;
                path = _filepath + "access5.DWM";
                bin = null;
                try
                {
                    b = File.ReadAllBytes(path);
                    using (MemoryStream outPut = new MemoryStream(b))
                    {
                        bin = new BinaryReader(outPut);
                        long length = b.Length;
                        long i = 0;

                        try
                        {
                            bin.ReadBytes(recordLength);
                            i += recordLength;
                        }
                        catch (Exception ex)
                        {
                            ex.ToDebugLog();
                            return false;
                        }

                        int counter = 0;
                        while (i + recordLength <= length)
                        {
                            counter++;
                            int id = bin.ReadUInt16();
                            int headerIndex = bin.ReadUInt16();
                            int multiplicationFactor = bin.ReadUInt16();
                            char productType = (char)bin.ReadByte();
                            char optInc = (char)bin.ReadByte();
                            // Only product types R, U and V, in either case, are kept. The flag
                            // 'I' or 'i' marks an included accessory, and any other flag an
                            // optional one.
                            switch (productType)
                            {
                                case 'r':
                                case 'R':
                                case 'u':
                                case 'U':
                                case 'v':
                                case 'V':
                                    if (data.TechHeaders.ContainsKey(headerIndex))
                                    {
                                        var header = data.TechHeaders[headerIndex];
                                        if (header != null)
                                        {
                                            // Accessories have no value text; their 2-byte factor
                                            // goes in the argument where technical items pass 0,
                                            // and the single factor is passed as 0.0.
                                            var item = new TechItem(id, "", optInc, productType,
                                                0.0, multiplicationFactor, header, counter);
                                            if (optInc == 'I' || optInc == 'i')
                                            {
                                                switch (item.Header.IdType)
                                                {
                                                    case 'C':
                                                        if (!accIncLst.ContainsKey(item.Index))
                                                        {
                                                            accIncLst[item.Index] = new List<TechItem>();
                                                        }
                                                        accIncLst[item.Index].Add(item);
                                                        break;
                                                    case 'M':
                                                        if (!accIncMechLst.ContainsKey(item.Index))
                                                        {
                                                            accIncMechLst[item.Index] = new List<TechItem>();
                                                        }
                                                        accIncMechLst[item.Index].Add(item);
                                                        break;
                                                    case 'R':
                                                        if (!accIncSocLst.ContainsKey(item.Index))
                                                        {
                                                            accIncSocLst[item.Index] = new List<TechItem>();
                                                        }
                                                        accIncSocLst[item.Index].Add(item);
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (item.Header.IdType)
                                                {
                                                    case 'C':
                                                        if (!accOptLst.ContainsKey(item.Index))
                                                        {
                                                            accOptLst[item.Index] = new List<TechItem>();
                                                        }
                                                        accOptLst[item.Index].Add(item);
                                                        break;
                                                    case 'M':
                                                        if (!accOptMechLst.ContainsKey(item.Index))
                                                        {
                                                            accOptMechLst[item.Index] = new List<TechItem>();
                                                        }
                                                        accOptMechLst[item.Index].Add(item);
                                                        break;
                                                    case 'R':
                                                        if (!accOptSocLst.ContainsKey(item.Index))
                                                        {
                                                            accOptSocLst[item.Index] = new List<TechItem>();
                                                        }
                                                        accOptSocLst[item.Index].Add(item);
                                                        break;
                                                }
                                            }
                                        }
                                    }

                                    break;
                            }
                            i += recordLength;
                        }
                        bin.Close();
                    }
                }
                catch (Exception ex)
                {
                    ex.ToDebugLog();
                    return false;
                }

                // Each compressor collects items under three keys, nonUniqueId, elecInd and
                // mechInd, for electrical, mechanical, optional and included data alike. This has
                // to finish before the unit loop copies compressor lists.
                foreach (var c in data.Compressors.Values)
                {
                    if (compInclElecLst.ContainsKey(c.nonUniqueId))
                    {
                        c.ElectricalData.AddRange(compInclElecLst[c.nonUniqueId]);
                    }
                    if (compInclMechLst.ContainsKey(c.elecInd))
                    {
                        c.ElectricalData.AddRange(compInclMechLst[c.elecInd]);
                    }
                    if (compInclSocLst.ContainsKey(c.mechInd))
                    {
                        c.ElectricalData.AddRange(compInclSocLst[c.mechInd]);
                    }

                    if (compElecLst.ContainsKey(c.nonUniqueId))
                    {
                        c.MechanicalData.AddRange(compElecLst[c.nonUniqueId]);
                    }
                    if (compMechLst.ContainsKey(c.elecInd))
                    {
                        c.MechanicalData.AddRange(compMechLst[c.elecInd]);
                    }
                    if (compSocLst.ContainsKey(c.mechInd))
                    {
                        c.MechanicalData.AddRange(compSocLst[c.mechInd]);
                    }

                    if (accOptLst.ContainsKey(c.nonUniqueId))
                    {
                        c.AccessoriesOptional.AddRange(accOptLst[c.nonUniqueId]);
                    }
                    if (accOptMechLst.ContainsKey(c.elecInd))
                    {
                        c.AccessoriesOptional.AddRange(accOptMechLst[c.elecInd]);
                    }
                    if (accOptSocLst.ContainsKey(c.mechInd))
                    {
                        c.AccessoriesOptional.AddRange(accOptSocLst[c.mechInd]);
                    }

                    if (accIncLst.ContainsKey(c.nonUniqueId))
                    {
                        c.AccessoriesIncluded.AddRange(accIncLst[c.nonUniqueId]);
                    }
                    if (accIncMechLst.ContainsKey(c.elecInd))
                    {
                        c.AccessoriesIncluded.AddRange(accIncMechLst[c.elecInd]);
                    }
                    if (accIncSocLst.ContainsKey(c.mechInd))
                    {
                        c.AccessoriesIncluded.AddRange(accIncSocLst[c.mechInd]);
                    }
                }


                // Units flagged isHlr copy their compressor's four lists, which the loop above has
                // just filled. Other units match accessories and unit items by their index or
                // mechInd, as each check below shows.
                foreach (var cd in data.CondensingUnits.Values)
                {
                    if (cd.isHlr)
                    {
                        cd.ElectricalData.AddRange(cd.comp.ElectricalData);
                        cd.MechanicalData.AddRange(cd.comp.MechanicalData);
                        cd.AccessoriesOptional.AddRange(cd.comp.AccessoriesOptional);
                        cd.AccessoriesIncluded.AddRange(cd.comp.AccessoriesIncluded);
                    }
                    else
                    {
                        if (accOptLst.ContainsKey(cd.index))
                        {
                            cd.AccessoriesOptional.AddRange(accOptLst[cd.index]);
                        }
                        if (accOptMechLst.ContainsKey(cd.mechInd))
                        {
                            cd.AccessoriesOptional.AddRange(accOptMechLst[cd.mechInd]);
                        }
                        if (accOptSocLst.ContainsKey(cd.mechInd))
                        {
                            cd.AccessoriesOptional.AddRange(accOptSocLst[cd.mechInd]);
                        }

                        if (accIncLst.ContainsKey(cd.index))
                        {
                            cd.AccessoriesIncluded.AddRange(accIncLst[cd.index]);
                        }
                        if (accIncMechLst.ContainsKey(cd.mechInd))
                        {
                            cd.AccessoriesIncluded.AddRange(accIncMechLst[cd.mechInd]);
                        }
                        if (accIncSocLst.ContainsKey(cd.mechInd))
                        {
                            cd.AccessoriesIncluded.AddRange(accIncSocLst[cd.mechInd]);
                        }

                        if (condInclElecLst.ContainsKey(cd.index))
                        {
                            cd.ElectricalData.AddRange(condInclElecLst[cd.index]);
                        }
                        if (condInclMechLst.ContainsKey(cd.index))
                        {
                            cd.ElectricalData.AddRange(condInclMechLst[cd.index]);
                        }
                        if (condInclSocLst.ContainsKey(cd.mechInd))
                        {
                            cd.ElectricalData.AddRange(condInclSocLst[cd.mechInd]);
                        }

                        if (condTubeDiameterLst.ContainsKey(cd.mechInd))
                        {
                            cd.TubeDiameterData.AddRange(condTubeDiameterLst[cd.mechInd]);
                        }
                        if (condDesignPressure.ContainsKey(cd.mechInd))
                        {
                            cd.DesignPressureData.AddRange(condDesignPressure[cd.mechInd]);
                        }
                        if (condMinRSys.ContainsKey(cd.mechInd))
                        {
                            cd.MinRequiredSystemData.AddRange(condMinRSys[cd.mechInd]);
                        }

                        if (condElecLst.ContainsKey(cd.index))
                        {
                            cd.MechanicalData.AddRange(condElecLst[cd.index]);
                        }
                        if (condMechLst.ContainsKey(cd.index))
                        {
                            cd.MechanicalData.AddRange(condMechLst[cd.index]);
                        }
                        if (condSocLst.ContainsKey(cd.mechInd))
                        {
                            cd.MechanicalData.AddRange(condSocLst[cd.mechInd]);
                        }
                    }
                }

                // Components match every accessory list by their own index, whatever the header's
                // IdType.
                foreach (var component in data.Components.Values)
                {
                    if (accOptLst.ContainsKey(component.index))
                    {
                        component.AccessoriesOptional.AddRange(accOptLst[component.index]);
                    }
                    if (accOptMechLst.ContainsKey(component.index))
                    {
                        component.AccessoriesOptional.AddRange(accOptMechLst[component.index]);
                    }
                    if (accOptSocLst.ContainsKey(component.index))
                    {
                        component.AccessoriesOptional.AddRange(accOptSocLst[component.index]);
                    }

                    if (accIncLst.ContainsKey(component.index))
                    {
                        component.AccessoriesIncluded.AddRange(accIncLst[component.index]);
                    }
                    if (accIncMechLst.ContainsKey(component.index))
                    {
                        component.AccessoriesIncluded.AddRange(accIncMechLst[component.index]);
                    }
                    if (accIncSocLst.ContainsKey(component.index))
                    {
                        component.AccessoriesIncluded.AddRange(accIncSocLst[component.index]);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return loaded;
        }

        /// <summary>
        /// Reads dayNight.dat as 174-byte records with no version record: a length-prefixed 25-byte
        /// name, an Int32 tag, then twelve singles and two sets of twelve Int32 values; 1 + 25 + 4
        /// + 48 + 48 + 48 = 174.
        /// </summary>
        private bool ReadDayNightData(IDataContainer data)
        {
            BinaryReader bin = null;
            int RecordLength = 174;
            string path;
            path = _filepath + "dayNight.dat";
            try
            {
                var b = File.ReadAllBytes(path);
                using (MemoryStream mstream = new MemoryStream(b))
                {
                    bin = new BinaryReader(mstream);
                    long length = b.Length;
                    for (long i = 0; i + RecordLength <= length; i += RecordLength)
                    {
                        string name = ReadDelphiString(bin, 25);
                        int tag = bin.ReadInt32();
                        List<double> temperatures = new List<double>();
                        for (int j = 0; j < 12; j++)
                        {
                            temperatures.Add(bin.ReadSingle());
                        }

                        var days = new List<int>();
                        for (int k = 0; k < 12; k++)
                        {
                            days.Add(bin.ReadInt32());
                        }

                        var nights = new List<int>();
                        for (int l = 0; l < 12; l++)
                        {
                            nights.Add(bin.ReadInt32());
                        }

                        var record = new DayNightRecord()
                        {
                            Name = name,
                            Tag = tag,
                            Temperatures = temperatures.ToArray(),
                            Days = days.ToArray(),
                            Nights = nights.ToArray()
                        };
                        // Records are appended to whatever the container already holds.
                        data.DayNightRecords.Add(record);
                    }

                    bin.Close();
                }
            }
            catch (Exception ex)
            {
                ex.ToDebugLog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a length byte, then the full fixed-width buffer, so the stream stays aligned
        /// whatever the length; only the first length bytes are decoded, each to the char with the
        /// same value. The length byte must not exceed the buffer width, or GetString throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string ReadDelphiString(BinaryReader reader, int length)
        {
            byte textLength = reader.ReadByte();
            return Encoding.GetEncoding("ISO-8859-1").GetString(reader.ReadBytes(length), 0, textLength);
        }

        /// <summary>
        /// Reads exactly number bytes, so the stream stays aligned, maps each byte to the char with
        /// the same value, and trims NUL characters from both ends. Spaces are kept, which is why
        /// ReadComponentFilters trims again. "AB" followed by 28 NULs in a 30-byte field gives
        /// "AB".
        /// </summary>
        private static string ReadVbString(BinaryReader stream, int number)
        {
            string text = "";
            char c = 'c';
            for (int i = 0; i < number; i++)
            {
                c = (char)stream.ReadByte();
                text += c.ToString();
            }
            text = text.Trim(default(char));
            return text;
        }

        /// <summary>
        /// Returns null for an unknown key. Each caller decides whether null drops the row, as for
        /// components, or sends it elsewhere, as with hidden compressors.
        /// </summary>
        private static Family GetFamily(int index, IDataContainer data)
        {
            if (!data.Families.ContainsKey(index))
            {
                return null;
            }
            return data.Families[index];
        }

        private static PowerSupply GetSupply(int index, IDataContainer data)
        {
            if (!data.PowerSupplies.ContainsKey(index))
            {
                return null;
            }
            return data.PowerSupplies[index];
        }

        private static Refrigerant GetRefrigerant(int index, IDataContainer data)
        {
            if (!data.Refrigerants.ContainsKey(index))
            {
                return null;
            }
            return data.Refrigerants[index];
        }

        private static EnvelopeType GetEnvelopeHeader(int index, IDataContainer data)
        {
            if (!data.EnvelopeTypes.ContainsKey(index))
            {
                return null;
            }
            return data.EnvelopeTypes[index];
        }

        /// <summary>
        /// Motor-code ids arrive as single bytes and are widened to int here.
        /// </summary>
        private static MotorCode GetMotorCode(int index, IDataContainer data)
        {
            if (!data.MotorCodes.ContainsKey(index))
            {
                return null;
            }
            return data.MotorCodes[index];
        }

        /// <summary>
        /// Drawing id 0, or any id not in Draw6.DWM, gives null and leaves that drawing unset.
        /// </summary>
        private static DrawingData GetDrawing(int index, IDataContainer data)
        {
            if (!data.Drawings.ContainsKey(index))
            {
                return null;
            }
            return data.Drawings[index];
        }

        /// <summary>
        /// Sets KeyFileExists as soon as the file is found, even if it then fails to decrypt. The
        /// text is read as ISO-8859-1, decrypted with AES_KEY, stripped of line feeds and split on
        /// carriage returns with empty parts dropped. The first part is the expiry as an OLE
        /// Automation day number, the second the key version. Without the file, all key fields keep
        /// their defaults.
        /// </summary>
        private void ReadKeyFile(IDataContainer data)
        {
            var path = _filepath + "SelectOEM.key";
            if (File.Exists(path))
            {
                data.VersionInfo.KeyFileExists = true;
                try
                {
                    var keyInfo = Encryption
                        .AesDecryptStringFromBytes(File.ReadAllText(path, Encoding.GetEncoding("ISO-8859-1")), AES_KEY)
                        .Replace("\n", string.Empty)
                        .Split(new string[] { "\r" }, StringSplitOptions.RemoveEmptyEntries);

                    // With fewer than two parts nothing is set; a part that is not an integer
                    // gives 0 for that field.
                    if (keyInfo.Length > 1)
                    {
                        int.TryParse(keyInfo[0], out int date);
                        int.TryParse(keyInfo[1], out int version);
                        data.VersionInfo.KeyExpiryDate = DateTime.FromOADate(date);
                        data.VersionInfo.KeyVersion = version;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading or decrypting marks the key invalid while
                    // KeyFileExists stays true.
                    ex.ToDebugLog();
                    data.VersionInfo.IsInvalidKey = true;
                }
            }
        }
    }

}
