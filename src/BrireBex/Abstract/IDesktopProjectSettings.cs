/*
 * Declares the full set of settings a desktop project holds: family and refrigerant displays and
 * lists, power frequency and supply, filter indices, operating-condition inputs, speed options,
 * electricity costs, selected rows, and valve and component choices. Nearly every member is
 * read-write. View, ShowCVInputs and the three temperature-preset flags are get-only, so an
 * implementation must derive or own those values. Because the interface is internal, only this
 * assembly can implement or use it.
 */
using System.Collections.Generic;
using BrireBex.Abstract.Families;
using BrireBex.Abstract.Refrigerants;
using BrireBex.SelectObjects;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    internal interface IDesktopProjectSettings
    {
        /// <summary>
        /// Families is a single display object, while CustomFamilies is a separate sequence with
        /// its own ShowCustomFamilies flag. The setters take any IEnumerable, and the interface
        /// does not say whether that sequence is copied or kept.
        /// </summary>
        IFamilyDisplay Families { get; set; }
        IEnumerable<ICustomFamilyViewModel> CustomFamilies { get; set; }
        bool ShowCustomFamilies { get; set; }

        /// <summary>
        /// View has no setter, so callers holding only this interface cannot change the product
        /// group.
        /// </summary>
        ProductGroup View { get; }

        IRefrigerantDisplay Refrigerants { get; set; }
        IEnumerable<IRefrigerantListItem> RefrigerantList { get; set; }
        bool UseMidPoint { get; set; }
        PowerFrequency SelectedPowerFrequency { get; set; }
        IEnumerable<IPowerSupplyListItem> PowerSupplyList { get; set; }
        PowerSupplyViewModel SelectedPowerSupply { get; set; }
        /// <summary>
        /// These selections and filters are plain int indices. No range is declared, so valid
        /// values depend on the list each implementation maps them onto.
        /// </summary>
        int ModelsFilterSelection { get; set; }
        int ErpFilterIndex { get; set; }
        int EviSetupFilterIndex { get; set; }
        int CycleOptionSelection { get; set; }
        SearchFilterViewModel SearchFilter { get; set; }
        bool UseRequirement { get; set; }
        /// <summary>
        /// Numeric inputs use decimal rather than double. No units or bounds are declared here.
        /// </summary>
        decimal Requirement { get; set; }
        decimal RequiredPressureDiff { get; set; }
        CapacityRequirementType SelectedCapRequirementType { get; set; }
        /// <summary>
        /// Three separate selections share the row view-model type, so the compressor, condensing
        /// unit and component can each hold a different row.
        /// </summary>
        SelectionListRowViewModel SelectedCompressor { get; set; }
        SelectionListRowViewModel SelectedCondensingUnit { get; set; }
        SelectionListRowViewModel SelectedComponent { get; set; }
        bool RegionIsAhri { get; set; }
        bool EvapIsTemp { get; set; }
        decimal EvaporatingTemperature { get; set; }
        decimal EvaporatingPressure { get; set; }
        bool CondIsTemp { get; set; }
        bool CondIsTempBubble { get; set; }
        decimal CondensingTemperature { get; set; }
        decimal CondensingPressure { get; set; }
        bool UseSGR { get; set; }
        decimal SuctionGasReturn { get; set; }
        decimal SuctionSuperheat { get; set; }
        bool UseSubcooling { get; set; }
        decimal Subcooling { get; set; }
        decimal LiquidTemperature { get; set; }
        decimal CoolGasTemp { get; set; }
        decimal Ambient { get; set; }
        decimal SystemPressureDrop { get; set; }
        decimal SystemCoolingCapacity { get; set; }
        decimal UsefulSuperheat { get; set; }
        bool UseUsefulSuperheat { get; set; }
        decimal DischargeLinePd { get; set; }
        decimal SuctionLinePd { get; set; }
        decimal LiquidLineTempRise { get; set; }
        decimal InputFlashTankPressure { get; set; }
        bool SystemView { get; set; }
        decimal EvapCapacityMT { get; set; }
        decimal EvapCapacityLT { get; set; }
        decimal InputFlashTankTemp { get; set; }
        decimal EvapTempMT { get; set; }
        decimal EvapTempLT { get; set; }
        bool ShowCVInputs { get; }
        decimal Speed { get; set; }
        decimal NominalSpeed { get; set; }
        decimal PercentLoaded { get; set; }
        int SpeedTypeIndex { get; set; }
        bool IsSynchronous { get; set; }
        bool ShowSpeed { get; set; }
        bool ShowPercentLoaded { get; set; }
        string Location { get; set; }
        decimal DayElectricityCost { get; set; }
        decimal NightElectricityCost { get; set; }
        CurrencyViewModel SelectedCurrency { get; set; }
        CSVFormatViewModel SelectedCSVFormat { get; set; }
        /// <summary>
        /// The three preset flags are read-only, unlike the other bool members.
        /// </summary>
        bool IsLowTempPreset { get; }
        bool IsMediumTempPreset { get; }
        bool IsHighTempPreset { get; }
        /// <summary>
        /// These four update flags are settable by any caller. The interface does not say who
        /// clears them or when.
        /// </summary>
        bool EvapIsUpdated { get; set; }
        bool CondIsUpdated { get; set; }
        bool SuctionIsUpdated { get; set; }
        bool SubcoolingOrLiqTempIsUpdated { get; set; }
        bool MusselAutoMode { get; set; }
        bool IsFixSpeedRunning { get; set; }
        /// <summary>
        /// Valve options are held as int selections, not as enums.
        /// </summary>
        int SelectedValveConnectionType { get; set; }
        int SelectedValveSystemOfUnits { get; set; }
        int SelectedValveMOPFlag { get; set; }
        int SelectedValveEqualizerType { get; set; }
        int SelectedValveValveType { get; set; }
        /// <summary>
        /// The component manufacturer, group and compressor model are held as strings rather than
        /// selected rows.
        /// </summary>
        string SelectedComponentManufacturer { get; set; }
        string SelectedComponentGroup { get; set; }
        string SelectedComponentCompressorModel { get; set; }
        decimal LiquidLineDiameter { get; set; }
        decimal LiquidLineLength { get; set; }
        decimal SuctionLineDiameter { get; set; }
        decimal SuctionLineLength { get; set; }
        decimal EvaporatorInnerVol { get; set; }
        decimal EvaporatorFillingLevel { get; set; }
    }
}
