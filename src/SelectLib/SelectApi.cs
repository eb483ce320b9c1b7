/*
 * Entry point for COM clients. Constructing it loads the select data through a data manager and
 * checks the data's version information. Only when those checks pass does it create the Api and
 * LegacyApi objects; otherwise it leaves both null. It also exposes fixed integer and boolean
 * codes as read-only properties that COM clients read through the interface. Data and library
 * version numbers are filled in on every construction, whether or not the checks passed.
 */
using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
	// This is COM friendly object
	[ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class SelectApi : ISelectAPI
	{
        /// <summary>
        /// Wraps the shared SelectData.Instance. Its VersionInfo drives both the validity checks
        /// and the version numbers below.
        /// </summary>
        private BrireBex.Abstract.ISelectDataManager _data;
        private ILegacyAPI _legacyApi;
        private IAPI _api;

        /// <summary>
        /// Values repeat across groups: MECHANICAL_DATA, INCLUDED_ACCESSORY, COMPRESSOR,
        /// COOLING_CAPACITY and UNITS_SI all return 0. A code only has meaning in the group the
        /// receiving call expects.
        /// </summary>
        public int MECHANICAL_DATA { get { return 0; } }
        public int ELECTRICAL_DATA { get { return 1; } }
        public int INCLUDED_ACCESSORY { get { return 0; } } 
        public int OPTIONAL_ACCESSORY { get { return 1; } }
        public int COMPRESSOR { get { return 0; } }
        public int CONDENSING_UNIT { get { return 1; } }
        public int COOLING_CAPACITY { get { return 0; } }
        public int POWER_INPUT { get { return 1; } }
        public int CURRENT { get { return 2; } }
        public int MASS_FLOW { get { return 3; } }
        public int HEAT_REJECTION { get { return 4; } }
        public int ERROR_CODES { get { return 100; } }
        public int UNITS_SI { get { return 0; } }
        public int UNITS_IMPERIAL { get { return 1; } }
        public int UNITS_KCAL { get { return 2; } }
        /// <summary>
        /// Condition codes start at 1, so 0 is not a valid condition here.
        /// </summary>
        public int CONDITIONS_EN_LT { get { return 1; } }
        public int CONDITIONS_EN_MT { get { return 2; } }
        public int CONDITIONS_EN_HT { get { return 3; } }
        public int CONDITIONS_AHRI_LT { get { return 4; } }
        public int CONDITIONS_AHRI_MT { get { return 5; } }
        public int CONDITIONS_AHRI_HT { get { return 6; } }
        public int VAPOUR_INJEC_SETUP_ECONOMIZER { get { return 0; } }
        public int VAPOUR_INJEC_SETUP_FLASHTANK { get { return 1; } }
        public int VAPOUR_INJEC_SETUP_SYSTEMLESS { get { return 2; } }
        /// <summary>
        /// Each SYSTEM_DESIGN value occupies its own bit, so combinations stay distinguishable. For
        /// example, BOOSTER_MT | FLASHTANK_LT = 1 | 16 = 17.
        /// </summary>
        public int SYSTEM_DESIGN_BOOSTER_MT { get { return 1; } }
        public int SYSTEM_DESIGN_BOOSTER_LT { get { return 2; } }
        public int SYSTEM_DESIGN_BOOSTER_PARALLEL { get { return 4; } }
        public int SYSTEM_DESIGN_FLASHTANK_MT { get { return 8; } }
        public int SYSTEM_DESIGN_FLASHTANK_LT { get { return 16; } }
        public int SYSTEM_DESIGN_ECONOMIZER_MT { get { return 32; } }
        public int SYSTEM_DESIGN_ECONOMIZER_LT { get { return 64; } }
        public int SYSTEM_DESIGN_ECONOMIZER_PARALLEL { get { return 128; } }
        public int UNIT_SEPR_ENERGY_INDEX_COP { get { return 1; } }
        public int UNIT_SEPR_ENERGY_INDEX_SEPR { get { return 2; } }
        public int UNIT_SEPR_TEMPERATURE_REFERENCE_DEWPOINT { get { return 0; } }
        public int UNIT_SEPR_TEMPERATURE_REFERENCE_ARTHMEAN { get { return 1; } }
        public int MULTI_STAGE_CYCLE_OPTION_AUTO { get { return 0; } }
        public int MULTI_STAGE_CYCLE_OPTION_CASCADE { get { return 1; } }
        public int MULTI_STAGE_CYCLE_OPTION_BOOSTER { get { return 2; } }
        public int SPEED_UNIT_HZ { get { return 0; } }
        public int SPEED_UNIT_RPM { get { return 1; } }
        /// <summary>
        /// Unlike the other codes, the tandem switches are booleans rather than integers.
        /// </summary>
        public bool TANDEM_FIX_SPEED_ON { get { return true; } }
        public bool TANDEM_FIX_SPEED_OFF { get { return false; } }
        public int UNIT_TYPE_DEFAULT { get { return 0; } }
        public int UNIT_TYPE_HLR { get { return 1; } }
        public int UNIT_TYPE_LT_MODULE { get { return 2; } }
        public int UNIT_TYPE_MT_CO2SCROLLS { get { return 3; } }
        /// <summary>
        /// These reuse the values of SYSTEM_DESIGN_BOOSTER_LT (2) and SYSTEM_DESIGN_BOOSTER_MT (1).
        /// </summary>
        public int SYSTEM_DESIGN_UNIT_CONFIG_LT { get { return 2; } }
        public int SYSTEM_DESIGN_UNIT_CONFIG_MT { get { return 1; } } 
        /// <summary>
        /// Reflects only the data version and data structure checks. An invalid key leaves it true
        /// even when Api and LegacyApi are null.
        /// </summary>
        public bool FileVersionIsValid { get; private set; }
        /// <summary>
        /// Null whenever the constructor's checks failed, so callers must test it before use. The
        /// same applies to Api.
        /// </summary>
        public ILegacyAPI LegacyApi { get { return _legacyApi; } }
        public IAPI Api { get { return _api; } }
        public int DBVersionNumber { get; internal set; }
        public int DataStructureVersionNumber { get; internal set; }
        public int LibraryVersionNumber { get; internal set; }  

        public SelectApi()
		{
            _data = new BrireBex.Concrete.SelectDataManager(FileReader.Concrete.SelectData.Instance);

            // The key check is deliberately absent here. FileVersionIsValid and the condition
            // below can therefore disagree.
            FileVersionIsValid = !_data.VersionInfo.IsInvalidVersion && !_data.VersionInfo.IsInvalidDataStructure;

            // requires key and is invalid or version number or data structure is invalid
            if ((_data.VersionInfo.IsInvalidKey && _data.VersionInfo.SoftwareRequiresKey) || _data.VersionInfo.IsInvalidVersion || _data.VersionInfo.IsInvalidDataStructure)
            {
                // The key only matters when the software requires one, while a bad version or data
                // structure always blocks access.
                _api = null;

                _legacyApi = null;
            }
            else
            {
                _api = SelectLib.Api.GetApi();

                _legacyApi = SelectLib.LegacyApi.GetLegacyApi();
            }

            // Runs on both branches, so version numbers are readable even when access was refused.
            SetVersionInfo();
        }

        private void SetVersionInfo()
        {
            DBVersionNumber = _data.VersionInfo.DataVersion;
            // The absolute value reports DataLevel as non-negative. For example, a level of -3
            // becomes 3.
            DataStructureVersionNumber = Math.Abs(_data.VersionInfo.DataLevel);

            System.Diagnostics.FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Packs major and minor into one integer. For example, file version 2.5 becomes 2 *
            // 100 + 5 = 205. A minor part of 100 or more spills into the major digits: 2.100 gives
            // 300, the same as 3.0.
            LibraryVersionNumber = (fileVersionInfo.FileMajorPart * 100) + fileVersionInfo.FileMinorPart;            
        }
    }
}
