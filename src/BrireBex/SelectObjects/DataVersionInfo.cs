using System;
using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Version, level and key state of the loaded catalogue, with a status per data file.
    /// </summary>
    public class DataVersionInfo
    {
        public int MinDataLevel { get; set; }

        public int MinDataVersion { get; set; }

        /// <summary>
        /// Negative for internal data.
        /// </summary>
        public int DataLevel { get; set; }

        public int DataVersion { get; set; }

        public string DataFullVersionInfo { get; set; }

        public bool KeyFileExists { get; set; }

        public int KeyVersion { get; set; }

        public DateTime KeyExpiryDate { get; set; }

        public bool DataFilesRequireKey { get; set; }

        public bool IsInvalidKey { get; set; }

        public bool IsInvalidVersion { get; set; }

        public bool IsInvalidDataStructure { get; set; }

        /// <summary>
        /// The software needs a key when the loaded data files say so.
        /// </summary>
        public bool SoftwareRequiresKey => DataFilesRequireKey;

        public Dictionary<string, string> DataFileKeyStatus { get; } = new Dictionary<string, string>();

        public Dictionary<string, string> DataFileVersionStatus { get; } = new Dictionary<string, string>();
    }
}
