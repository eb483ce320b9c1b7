using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    /// <summary>
    /// A common interface containing all the commonly used Enumerations in API.
    /// </summary>
    [Guid("E4DC19B0-FD91-418E-8D1B-0017B9B3D00F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISelectAPI
    {
        /// <summary>
        /// Define tech data category type as mechanical
        /// </summary>
        [DispId(1610743808)]
        int MECHANICAL_DATA { get; }

        /// <summary>
        /// Define tech data category type as electrical
        /// </summary>
        [DispId(1610743809)]
        int ELECTRICAL_DATA { get; }

        /// <summary>
        /// Define accessory category as included
        /// </summary>
        [DispId(1610743810)]
        int INCLUDED_ACCESSORY { get; }

        /// <summary>
        /// Define accessory category as optional
        /// </summary>
        [DispId(1610743811)]
        int OPTIONAL_ACCESSORY { get; }

        /// <summary>
        /// Define specification type as compressor
        /// </summary>
        [DispId(1610743812)]
        int COMPRESSOR { get; }

        /// <summary>
        /// Define specification type as condensing unit
        /// </summary>
        [DispId(1610743813)]
        int CONDENSING_UNIT { get; }

        /// <summary>
        /// Define required output as cooling capacity
        /// </summary>
        [DispId(1610743814)]
        int COOLING_CAPACITY { get; }

        /// <summary>
        /// Define required output as power required
        /// </summary>
        [DispId(1610743815)]
        int POWER_INPUT { get; }

        /// <summary>
        /// Define required output as operating current
        /// </summary>
        [DispId(1610743816)]
        int CURRENT { get; }

        /// <summary>
        /// Define required output as mass flow
        /// </summary>
        [DispId(1610743817)]
        int MASS_FLOW { get; }

        /// <summary>
        /// Define required output as error codes
        /// </summary>
        [DispId(1610743819)]
        int ERROR_CODES { get; }

        /// <summary>
        /// Define required output as heat rejection
        /// </summary>
        [DispId(1610743818)]
        int HEAT_REJECTION { get; }

        /// <summary>
        /// Define system of unit as system international units
        /// </summary>
        [DispId(1610743820)]
        int UNITS_SI { get; }

        /// <summary>
        /// Define system of unit as imperial
        /// </summary>
        [DispId(1610743821)]
        int UNITS_IMPERIAL { get; }

        /// <summary>
        /// Define system of unit as gravitational
        /// </summary>
        [DispId(1610743822)]
        int UNITS_KCAL { get; }

        /// <summary>
        /// Define type of specific conditions as low temperature
        /// </summary>
        [DispId(1610743823)]
        int CONDITIONS_EN_LT { get; }

        /// <summary>
        /// Define type of specific conditions as medium temperature
        /// </summary>
        [DispId(1610743824)]
        int CONDITIONS_EN_MT { get; }

        /// <summary>
        /// Define type of specific conditions as high temperature
        /// </summary>
        [DispId(1610743825)]
        int CONDITIONS_EN_HT { get; }

        /// <summary>
        /// Define type of American Heating and Refrigeration Institute conditions as low temperature
        /// </summary>
        [DispId(1610743826)]
        int CONDITIONS_AHRI_LT { get; }

        /// <summary>
        /// Define type of American Heating and Refrigeration Institute conditions as medium temperature
        /// </summary>
        [DispId(1610743827)]
        int CONDITIONS_AHRI_MT { get; }

        /// <summary>
        /// Define type of American Heating and Refrigeration Institute conditions as high temperature
        /// </summary>
        [DispId(1610743828)]
        int CONDITIONS_AHRI_HT { get; }

        /// <summary>
        /// Define vapour injection setup of type Economizer
        /// </summary>
        [DispId(1610743829)]
        int VAPOUR_INJEC_SETUP_ECONOMIZER { get; }

        /// <summary>
        /// Define vapour injection setup of type FlashTank
        /// </summary>
        [DispId(1610743830)]
        int VAPOUR_INJEC_SETUP_FLASHTANK { get; }

        /// <summary>
        /// Define vapour injection setup of type Systemless or No vapour injection
        /// </summary>
        [DispId(1610743831)]
        int VAPOUR_INJEC_SETUP_SYSTEMLESS { get; }

        /// <summary>
        /// Define system design setup of Booster type as Medium temperature
        /// </summary>
        [DispId(1610743832)]
        int SYSTEM_DESIGN_BOOSTER_MT { get; }

        /// <summary>
        /// Define system design setup of Booster type as Low temperature
        /// </summary>
        [DispId(1610743833)]
        int SYSTEM_DESIGN_BOOSTER_LT { get; }

        /// <summary>
        /// Define system design setup of Booster type as Parallel compression
        /// </summary>
        [DispId(1610743834)]
        int SYSTEM_DESIGN_BOOSTER_PARALLEL { get; }

        /// <summary>
        /// Define system design setup of Flashtank type as Medium temperature
        /// </summary>
        [DispId(1610743835)]
        int SYSTEM_DESIGN_FLASHTANK_MT { get; }

        /// <summary>
        /// Define system design setup of FlashTank type as Low temperature
        /// </summary>
        [DispId(1610743836)]
        int SYSTEM_DESIGN_FLASHTANK_LT { get; }

        /// <summary>
        /// Define system design setup of Economizer type as Medium temperature
        /// </summary>
        [DispId(1610743837)]
        int SYSTEM_DESIGN_ECONOMIZER_MT { get; }

        /// <summary>
        /// Define system design setup of Economizer type as Low temperature
        /// </summary>
        [DispId(1610743838)]
        int SYSTEM_DESIGN_ECONOMIZER_LT { get; }

        /// <summary>
        /// Define system design setup of Economizer type as Parallel compression
        /// </summary>
        [DispId(1610743839)]
        int SYSTEM_DESIGN_ECONOMIZER_PARALLEL { get; }

        /// <summary>
        /// Define speed unit type as Hertz
        /// </summary>
        [DispId(1610743840)]
        int SPEED_UNIT_HZ { get; }

        /// <summary>
        /// Define speed unit type as Rpm
        /// </summary>
        [DispId(1610743841)]
        int SPEED_UNIT_RPM { get; }

        /// <summary>
        /// Specify the value of tandem fix speed with boolean as true
        /// </summary>
        [DispId(1610743853)]
        bool TANDEM_FIX_SPEED_ON { get; }

        /// <summary>
        /// Specify the value of tandem fix speed with boolean as false
        /// </summary>
        [DispId(1610743854)]
        bool TANDEM_FIX_SPEED_OFF { get; }

        /// <summary>
        /// Specifies the Database version on machine
        /// </summary>
        [DispId(1610743842)]
        int DBVersionNumber { get; }

        /// <summary>
        /// Specifies the data structure version on machine
        /// </summary>
        [DispId(1610743843)]
        int DataStructureVersionNumber { get; }

        /// <summary>
        /// Specifies the Library version on machine
        /// </summary>
        [DispId(1610743844)]
        int LibraryVersionNumber { get; }

        /// <summary>
        /// Specifies the validity of file version.
        /// </summary>
        [DispId(1610743845)]
        bool FileVersionIsValid { get; }

        /// <summary>
        /// To access the legacyAPI object.
        /// </summary>
        [DispId(1610743846)]
        ILegacyAPI LegacyApi { get; }

        /// <summary>
        /// To access the API object.
        /// </summary>
        [DispId(1610743847)]
        IAPI Api { get; }

        /// <summary>
        /// Defines SEPR energy index COP
        /// </summary>
        [DispId(1610743848)]
        int UNIT_SEPR_ENERGY_INDEX_COP { get; }

        /// <summary>
        /// Defines SEPR energy index SEPR
        /// </summary>
        [DispId(1610743849)]
        int UNIT_SEPR_ENERGY_INDEX_SEPR { get; }

        /// <summary>
        /// Defines SEPR energy index Dewpoint temperature reference
        /// </summary>
        [DispId(1610743850)]
        int UNIT_SEPR_TEMPERATURE_REFERENCE_DEWPOINT { get; }

        /// <summary>
        /// Defines SEPR energy index Arithmetic mean temperature reference
        /// </summary>
        [DispId(1610743851)]
        int UNIT_SEPR_TEMPERATURE_REFERENCE_ARTHMEAN { get; }

        /// <summary>
        /// Define multi stage cyle option auto
        /// </summary>
        [DispId(1610743855)]
        int MULTI_STAGE_CYCLE_OPTION_AUTO { get; }

        /// <summary>
        /// Define multi stage cyle option cascade
        /// </summary>
        [DispId(1610743856)]
        int MULTI_STAGE_CYCLE_OPTION_CASCADE { get; }

        /// <summary>
        /// Define multi stage cyle option booster
        /// </summary>
        [DispId(1610743857)]
        int MULTI_STAGE_CYCLE_OPTION_BOOSTER { get; }

        /// <summary>
        /// Define unit type default
        /// </summary>
        [DispId(1610743858)]
        int UNIT_TYPE_DEFAULT { get; }

        /// <summary>
        /// Define unit type of HLR for MT operation
        /// </summary>
        [DispId(1610743859)]
        int UNIT_TYPE_HLR { get; }

        /// <summary>
        /// Define unit type of LT module operation
        /// </summary>
        [DispId(1610743860)]
        int UNIT_TYPE_LT_MODULE { get; }

        /// <summary>
        /// Define unit type of MT condensing unit with CO2 Scrolls
        /// </summary>
        [DispId(1610743861)]
        int UNIT_TYPE_MT_CO2SCROLLS { get; }

        /// <summary>
        /// Define system design as Low temperature for Unit configuration
        /// </summary>
        [DispId(1610743862)]
        int SYSTEM_DESIGN_UNIT_CONFIG_LT { get; }

        /// <summary>
        /// Define system design as Medium temperature for Unit configuration
        /// </summary>
        [DispId(1610743863)]
        int SYSTEM_DESIGN_UNIT_CONFIG_MT { get; }
    }
}
