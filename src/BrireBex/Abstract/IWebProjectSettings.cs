/*
 * Holds one web project's selection settings as mutable properties. These cover the product view,
 * family visibility and data, and list indexes for refrigerants, power supplies and filters. They
 * also cover the capacity requirement, speed, cycle and operating-condition choices, running
 * costs, valve choices, and line and evaporator sizes. Every member has a setter, so an
 * implementer carries the whole state and any caller may change it. Indexes are plain ints with no
 * range fixed here.
 */
namespace BrireBex.Abstract
{
    using System;
    using System.Collections.Generic;
    using BrireBex.SelectObjects;
    
    internal interface IWebProjectSettings
    {
        /// <summary>
        /// ProductGroup's default value is NotSet (0), the one member that names no product kind.
        /// </summary>
        ProductGroup View { get; set; }
        Boolean ShowCustomFamilies { get; set; }
        Dictionary<String, Boolean> Visibility { get; set; }
        String FamilyData { get; set; }
        String CustomFamilyData { get; set; }
        int[] RefrigerantIndexes { get; set; }
        int PowerSupplyIndex { get; set; }
        int[] PowerSupply50Indexes { get; set; }
        int[] PowerSupply60Indexes { get; set; }
        /// <summary>
        /// An int rather than the PowerFrequency enum; only 50 and 60 have names there.
        /// </summary>
        int PowerFrequency { get; set; }
        int ModelFilterIndex { get; set; }
        Boolean UseRequirement { get; set; }
        Double Requirement { get; set; }
        Double RequiredPressureDiff { get; set; }
        int CapRequirementType { get; set; }
        /// <summary>
        /// Nullable, so having no selection stays distinct from selecting the first index, 0.
        /// </summary>
        int? SelectedModelIndex { get; set; }
        decimal Speed { get; set; }
        decimal NominalSpeed { get; set; }
        int SpeedTypeIndex { get; set; }
        int PercentLoaded { get; set; }
        int ErpFilterIndex { get; set; }
        int EviSetupFilterIndex { get; set; }
        Boolean AhriSelected { get; set; }
        int CycleOptionSelection { get; set; }
        decimal FlashTankPressure { get; set; }
        OpCondsPreset OpConds { get; set; }
        Boolean UseMidPoint { get; set; }
        String Location { get; set; }
        decimal DayElectricityCost { get; set; }
        decimal NightElectricityCost { get; set; }
        /// <summary>
        /// The nullable members from here to EviLiquidLineTempRise can be null, a state distinct
        /// from false or 0.
        /// </summary>
        Boolean? UseAll { get; set; }
        Double? UsefulSuperheat { get; set; }
        Double? SuctionLinePd { get; set; }
        Double? DischargeLinePd { get; set; }
        Double? EviLiquidLineTempRise { get; set; }
        Boolean IsCOPAutoModeEnabled { get; set; }
        Boolean IsFixSpeedRunning { get; set; }
        int SelectedValveConnectionType { get; set; }
        int SelectedValveSystemOfUnits { get; set; }
        int SelectedValveMOPFlag { get; set; }
        int SelectedValveEqualizerType { get; set; }
        int SelectedValveValveType { get; set; }
        String SelectedManufacturer { get; set; }
        String SelectedGroup { get; set; }
        String SelectedCompModel { get; set; }
        Double LiquidLineDiameter { get; set; }
        Double LiquidLineLength { get; set; }
        Double SuctionLineDiameter { get; set; }
        Double SuctionLineLength { get; set; }
        Double EvaporatorInnerVolume { get; set; }
        Double EvaporatorFillingLevel { get; set; }
        SearchFilter SearchFilter { get; set; }
    }
}
