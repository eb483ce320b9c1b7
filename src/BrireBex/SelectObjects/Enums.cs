/*
 * Defines the integer codes shared across selection code: product, family and category classes,
 * compressor kinds and subtypes, operating-condition presets, filter choices, result parameter ids
 * and rating error codes. Every member carries an explicit value, so the number, not the
 * declaration order, identifies it. Several enums name the same choices with different numbers.
 * Converting between them therefore needs a member-by-member mapping: a plain cast keeps the
 * number and can land on another meaning or on no name at all. Only CompressorSubType is a
 * bit-flag set.
 */
namespace BrireBex.SelectObjects
{
    using System;

    /// <summary>
    /// Values run from 0 to 13 without gaps, and Unknown is 0, the default.
    /// </summary>
    public enum BOMCategory
    {
        Unknown = 0,
        Valve = 1,
        Orifice = 2,
        Assembly = 3,
        Flange = 4,
        BOMSpecifications = 5,
        BOMVariations = 6,
        Coil = 7,
        Adapter = 8,
        CableAlarmRelay = 9,
        PowerSupplyCableAssembly = 10,
        Body = 11,
        SuctionLineShell = 12,
        ReplaceableCore = 13
    }

    /// <summary>
    /// Unknown is 5 here rather than 0, so a default BaseModelType reads as Compressor.
    /// </summary>
    public enum BaseModelType
    {
        Compressor = 0,
        CondensingUnit = 1,
        Component = 2,
        Valve = 3,
        Filter = 4,
        Unknown = 5
    }

    /// <summary>
    /// No member is 0, so a default value has no name. The combined ranges carry the sum of their
    /// parts (1+2=3 and 4+2=6), but there is no Flags attribute. Unknown 9 (8+1) and LowTempBooster
    /// 10 (8+2) also break that pattern, so bit tests would misread them.
    /// </summary>
    public enum BaseUnitApplicationRange
    {
        LowTemperature = 1,
        MeduimTemperature = 2,
        BothLowAndMediumTemperature = 3,
        AirConditioning = 4,
        BothAirConAndMediumTemperature = 6,
        HeatPump = 8,
        Unknown = 9,
        LowTempBooster = 10
    }

    internal enum CSVFormat
    {
        Auto = 0,
        CommaSeparated = 1,
        SemicolonSeparated = 2
    }

    /// <summary>
    /// The numbers in the names method101 and method102 are not their values; those values are 5
    /// and 6, following method4 at 4.
    /// </summary>
    public enum CapControlMethod
    {
        noCapControl = 0,
        method1 = 1,
        method2 = 2,
        method3 = 3,
        method4 = 4,
        method101 = 5,
        method102 = 6
    }

    public enum CapacityRequirementType
    {
        Cooling = 1,
        Heating = 2
    }

    /// <summary>
    /// Values 1 to 37 are contiguous, and Unknown stands apart at 1000, so new categories fit below
    /// it without moving it.
    /// </summary>
    public enum CategoryType
    {
        Refrigeration = 1,
        AirCon = 2,
        Heating = 3,
        Competitor = 4,
        Other = 5,
        Stream = 6,
        Valrerix = 7,
        ServiceCompressor = 8,
        PreviousGen = 9,
        Indoor = 10,
        HLR = 11,
        Outdoor = 12,
        OutdoorNetwork = 13,
        Hermetic = 14,
        HermeticUnits = 15,
        FractionalUnits = 16,
        ScrollCDU = 17,
        ObbemexTXV = 18,
        ObbemexTXVHermetic = 19,
        ObbemexElectroExpansion = 20,
        SuctionDuty = 21,
        LiquidHeadPressureDuty = 22,
        HotGasBypass = 23,
        HeatReclaim = 24,
        ObbemexHPV = 25,
        ObbemexBPV = 26,
        OilManagement = 27,
        LiquidLineFilterDrier = 28,
        SuctionLineFilterDrier = 29,
        LiquidLineSolenoid = 30,
        HotGasSolenoid = 31,
        SuctionLineSolenoid = 32,
        ObbemexLiquidInjection = 33,
        SuctionAccumulator = 34,
        OilSeparator = 35,
        HotGasBypassRegulator = 36,
        EvapBypassRegulator = 37,
        Unknown = 1000
    }

    /// <summary>
    /// Each member is a distinct power of two, so one value can carry several subtypes:
    /// ECO|VARIABLE_SPEED is 4+512=516, and ToString gives "ECO, VARIABLE_SPEED". There is no zero
    /// member, so a value with no subtype prints as "0", and a new member needs the next free bit,
    /// 2048.
    /// </summary>
    [Flags]
    public enum CompressorSubType
    {
        AIR_COOLED = 1,
        SINGLE_PHASE = 2,
        ECO = 4,
        ECO3K = 8,
        DEMAND_COOLING = 16,
        TWO_STAGE = 32,
        DIGITAL = 64,
        BIG_STREAM_TL_VSS = 128,
        TANDEM = 256,
        VARIABLE_SPEED = 512,
        BOOSTER_CYCLE = 1024
    }

    public enum CompressorType
    {
        OPEN = 1,
        SCROLL = 2,
        SCREW = 3,
        HERMETIC = 4,
        SEMIHERMETIC = 5,
        TWOSTAGE = 6,
        EVI = 7,
        VIMF = 8,
        IDEAL = 9,
        TL = 10
    }

    internal enum CondUnitType
    {
        Normal = 0,
        CO2 = 1
    }

    /// <summary>
    /// Values 0 to 36 are contiguous, so each preset's value equals its position in the list.
    /// </summary>
    internal enum DefaultOperatingConditions
    {
        AriLowTemp = 0,
        AriMediumTemp = 1,
        AriHighTemp = 2,
        EnLowTemp = 3,
        EnMediumTemp = 4,
        EnHighTemp = 5,
        CuLowTemp = 6,
        CuMediumTemp = 7,
        CuHighTemp = 8,
        AriCuLowTemp = 9,
        AriCuMediumTemp = 10,
        AriCuHighTemp = 11,
        R744CuLowTemp = 12,
        R744CuMediumTemp = 13,
        R744CuHighTemp = 14,
        AriR744CuLowTemp = 15,
        AriR744CuMediumTemp = 16,
        AriR744CuHighTemp = 17,
        R744LowTemp = 18,
        R744MedTemp = 19,
        R744MedTempSubcritical = 20,
        R744HighTemp = 21,
        R744HighTempSubcritical = 22,
        AriR744LowTemp = 23,
        AriR744MedTemp = 24,
        AriR744MedTempSubcritical = 25,
        AriR744HighTemp = 26,
        AriR744HighTempSubcritical = 27,
        HeatingLowTemp = 28,
        HeatingMediumTemp = 29,
        HeatingHighTemp = 30,
        AsercomAirCon = 31,
        AsercomRef = 32,
        AsercomR744Subcritical = 33,
        AsercomR744Transcritical = 34,
        AsercomCU = 35,
        ObbemexComponent = 36
    }

    internal enum ErpFilterOptions
    {
        AllModels = 0,
        ErpCompliantModels = 1
    }

    public enum ErrorCode
    {
        NoError = 0,
        NeedsFan = 1,
        NeedsMaxSup = 2,
        Engineering = 3,
        LowSuperheatRiskZone = 4,
        SystemLessSetup = 5,
        IntermediatePressValueNotAllowed = 6,
        IntermediatePressValueNotAllowedInjMf = 7,
        MaximumIntermediatePressInUse = 8,
        MaximumSpeedLimitReached = 9,
        HighSuperheat = 10,
        /// <summary>
        /// HighSuperheat, FirstFatalError, HardOpCondStop and Major all equal 10, so they compare
        /// equal. Enum.ToString on 10 may print any of the four names, and a switch cannot list two
        /// of them as cases. With a test such as code &gt;= FirstFatalError, LowCond 13 passes and
        /// MaximumSpeedLimitReached 9 does not.
        /// </summary>
        FirstFatalError = 10,
        /// <summary>
        /// A cycle error at or above this stops a rating before calculate.
        /// </summary>
        HardOpCondStop = 10,
        /// <summary>
        /// A legacy rating fills its outputs only below this.
        /// </summary>
        Major = 10,
        /// <summary>
        /// From here each code is one above the last, up to 41, so a new code takes 42.
        /// </summary>
        LowSuperheat = 11,
        HighCond = 12,
        LowCond = 13,
        HighEvap = 14,
        LowEvap = 15,
        HighSubcooling = 16,
        LowLiquidTemp = 17,
        HighLiquidTemp = 18,
        HighDischargeTemp = 19,
        LowDischargePressure = 20,
        HighPower = 21,
        LowCondRating = 22,
        LowPressureDiff = 23,
        HighPressureDiff = 24,
        HighUsefulSht = 25,
        LowLoading = 26,
        LowSpeed = 27,
        HighSpeed = 28,
        NoApplication = 29,
        NoEnvelope = 30,
        HighIterations = 31,
        WetInjection = 32,
        NoData = 33,
        LowAmbient = 34,
        HighAmbient = 35,
        AreaWithHours = 36,
        IncompatibleMultiStageCycle = 37,
        FlashTankPressureOutOfRange = 38,
        IntermediatePressSupCrit = 39,
        LowPressureDiffOverValve = 40,
        HighPressureDiffOverValve = 41,
        // Emitted raw by the legacy API as its public not-found codes.
        NoSuchRefrigerant = -7,
        /// <summary>
        /// These negative codes equal ApiErrorCode's RefrigerantNotFound, CompressorNotFound and
        /// CompressorNotAvailableWithSelectedFrequency number for number; being below 10, they also
        /// fail any at-or-above-10 test.
        /// </summary>
        NoSuchModel = -8,
        NoSuchPowerSupply = -9
    }

    /// <summary>
    /// Matches CategoryType value for value, except that 34 and 35 are absent and ObbemexMisc 900
    /// is added. Casting from CategoryType can therefore produce unnamed values.
    /// </summary>
    public enum FamilyGroup
    {
        Refrigeration = 1,
        AirCon = 2,
        Heating = 3,
        Competitor = 4,
        Other = 5,
        Stream = 6,
        Valrerix = 7,
        ServiceCompressor = 8,
        PreviousGen = 9,
        Indoor = 10,
        HLR = 11,
        Outdoor = 12,
        OutdoorNetwork = 13,
        Hermetic = 14,
        HermeticUnits = 15,
        FractionalUnits = 16,
        ScrollCDU = 17,
        ObbemexTXV = 18,
        ObbemexTXVHermetic = 19,
        ObbemexElectroExpansion = 20,
        SuctionDuty = 21,
        LiquidHeadPressureDuty = 22,
        HotGasBypass = 23,
        HeatReclaim = 24,
        ObbemexHPV = 25,
        ObbemexBPV = 26,
        OilManagement = 27,
        LiquidLineFilterDrier = 28,
        SuctionLineFilterDrier = 29,
        LiquidLineSolenoid = 30,
        HotGasSolenoid = 31,
        SuctionLineSolenoid = 32,
        ObbemexLiquidInjection = 33,
        HotGasBypassRegulator = 36,
        EvapBypassRegulator = 37,
        ObbemexMisc = 900,
        Unknown = 1000
    }

    /// <summary>
    /// Numbers Compressor 1, CondensingUnit 2 and Component 3, as ProductGroup does, while
    /// ProductClass uses 0, 1 and 3 and BaseModelType uses 0, 1 and 2. Casting
    /// FamilyKind.CondensingUnit (2) to ProductClass gives HeatPump.
    /// </summary>
    public enum FamilyKind
    {
        Unknown = 0,
        Compressor = 1,
        CondensingUnit = 2,
        Component = 3
    }

    public enum FamilySection
    {
        ScrollCompressors = 1,
        SemiHermeticCompressors = 2,
        ScrollCondensingUnits = 3,
        EasyCoolCondensingUnits = 4,
        SemiHermeticCondensingUnits = 5,
        ObbemexControls = 6,
        Other = 1000
    }

    /// <summary>
    /// Starts at 1 where TemperatureRef starts at 0: MidPoint is 1 in both, but DewPoint is 2 here
    /// and 0 there, so a cast turns this DewPoint into an unnamed TemperatureRef.
    /// </summary>
    public enum GlideRefrigerantProtocol
    {
        MidPoint = 1,
        DewPoint = 2
    }

    public enum MeasurementUnits
    {
        SI = 0,
        Imperial = 1,
        KCal = 2
    }

    /// <summary>
    /// LowAndMediumTempModels is 3, the sum of 1 and 2, but HighTempModels is 4 and there is no
    /// Flags attribute, so values are read as a plain list, not a bit set.
    /// </summary>
    public enum ModelFilterOptions
    {
        AllModels = 0,
        LowTempModels = 1,
        MediumTempModels = 2,
        LowAndMediumTempModels = 3,
        HighTempModels = 4
    }

    /// <summary>
    /// Has the same names, order and values (0 to 2) as ApiVapourInjSetup, so a cast between the
    /// two keeps the meaning.
    /// </summary>
    public enum MusselEviSetupOptions
    {
        EconomizerHX = 0,
        FlashTank = 1,
        SystemLess = 2
    }

    /// <summary>
    /// Every value from 0 to 75 is taken, with 21 used twice; members are not listed in value
    /// order, and a new one needs 76 or above to avoid another alias.
    /// </summary>
    public enum Params
    {
        ErrorCode = 0,
        Capacity = 1,
        Power = 2,
        Current = 3,
        COP = 4,
        VolEfficiency = 5,
        IsenEfficiency = 6,
        MassFlow = 7,
        HeatRejection = 8,
        CondTemp = 9,
        DischargeTemp = 10,
        HeatingCapacity = 11,
        LiquidTemp = 12,
        Pfactor = 13,
        IntermediatePressure = 14,
        PressureDiff = 15,
        SweptVol = 16,
        SystemCapacity = 17,
        LoadRatio = 18,
        SubcoolerCapacity = 19,
        RefCop = 20,
        EvapPressure = 21,
        CondPressure = 22,
        SeasEffy = 23,
        InjectionMassFlow = 24,
        TVI = 25,
        TsiBubble = 26,
        TsiDew = 27,
        ByPassMassFlow = 59,
        LTCompMassFlow = 60,
        Temperature = 42,
        /// <summary>
        /// Pressure aliases EvapPressure at 21: the two compare equal, ToString on 21 may give
        /// either name, and a switch cannot have both as cases.
        /// </summary>
        Pressure = 21,
        TempDiff = 28,
        Volume = 29,
        TechData = 30,
        PercentLoaded = 31,
        InverterSpeed = 32,
        RpmSpeed = 33,
        HeatingCOP = 34,
        Displacement = 35,
        CoolGasTemp = 36,
        DischAbsPressure = 37,
        Subcooling = 38,
        CompressorSuperheat = 39,
        CompressorSuctionTemp = 40,
        HideColumn = 41,
        EnergyMass = 43,
        VolumeMass = 44,
        VapourOutTemp = 45,
        VolEfficiency2Stage = 46,
        FlashTankTemp = 47,
        Kt = 48,
        Kp = 49,
        Kl = 50,
        Kv = 51,
        FlashTankPressure = 52,
        Ks = 53,
        MinCoolingCapacity = 54,
        /// <summary>
        /// MaxCoolingCapacity is 70, well apart from MinCoolingCapacity at 54.
        /// </summary>
        MaxCoolingCapacity = 70,
        DischargeMassFlow = 55,
        FanSpeed = 56,
        FanPower = 57,
        VolEfficiencyAtInjection = 58,
        SystemChargeInputDiameter = 61,
        SystemChargeInputLength = 62,
        ZXUnitMaxCharge = 63,
        ZXUnitMinCharge = 64,
        LiquidLineCharge = 65,
        EvaporatorCharge = 66,
        SuctionLineCharge = 67,
        TotalSystemChargeMin = 68,
        TotalSystemChargeMax = 69,
        MinSpeedRange = 71,
        MaxSpeedRange = 72,
        DeSuperheaterOutletTemp = 73,
        DeSuperheaterCapacity = 74,
        LiquidInjectionMassFlow = 75
    }

    /// <summary>
    /// Each value is the frequency in hertz, so casting 50 or 60 gives a named member and any other
    /// number gives an unnamed one.
    /// </summary>
    internal enum PowerFrequency
    {
        fiftyHz = 50,
        sixtyHz = 60
    }

    /// <summary>
    /// HeatPump takes 2, so Component is 3 here but 2 in BaseModelType.
    /// </summary>
    public enum ProductClass
    {
        Compressor = 0,
        CondUnit = 1,
        HeatPump = 2,
        Component = 3
    }

    internal enum ProductGroup
    {
        NotSet = 0,
        Compressors = 1,
        CondensingUnits = 2,
        Components = 3
    }

    public enum RestrictionType
    {
        None = 0,
        AGLRestriction = 1,
        A2LRestriction = 2,
        A2LRestriction2022 = 3,
        NonReverseRestriction = 4
    }

    internal enum RunningCostPeriod
    {
        Day = 0,
        Night = 1
    }

    internal enum SoundApplicationCode
    {
        LowTemp = 0,
        MediumTemp = 1,
        HighTemp = 2,
        FreeCondition = 3
    }

    internal enum SpeedLabel
    {
        Frequency = 0,
        CompressorSpeed = 1,
        DriveFrequency = 2
    }

    internal enum SpeedType
    {
        SpeedTypeHz = 0,
        SpeedTypeRpm = 1
    }

    internal enum StandardCondition
    {
        EN12900 = 1,
        AHRI = 2,
        Custom = 3,
        CustomStdEnv = 4
    }

    public enum SubCategoryType
    {
        LevelWater = 1,
        Unknown = 1000
    }

    /// <summary>
    /// Numbers differ from ApiMultiStageCycleOption, where Auto is 0, Cascade 1 and Booster 2: a
    /// cast keeps CascadeSystem 1 as Cascade but turns BoosterSystem 0 into Auto.
    /// </summary>
    internal enum SystemCycleOptions
    {
        BoosterSystem = 0,
        CascadeSystem = 1
    }

    public enum TechType
    {
        Unknown = 0,
        ElectricalData = 1,
        MechanicalData = 2,
        Accessory = 3,
        MOPOption = 4,
        TemperatureRange = 5,
        MaxBulbTemp = 6,
        Controller = 7,
        TubeDiameter = 8,
        DesignPressure = 9,
        MinRequiredSystem = 10
    }

    public enum TechnologyType
    {
        NotSet = 0,
        Pistons = 1,
        Scrolls = 2,
        Others = 3
    }

    internal enum TemperatureRef
    {
        DewPoint = 0,
        MidPoint = 1
    }

    /// <summary>
    /// Indoor is 1 and Outdoor 2 here, while FamilyGroup and CategoryType number Indoor 10 and
    /// Outdoor 12.
    /// </summary>
    public enum UnitPlacementType
    {
        NotSet = 0,
        Indoor = 1,
        Outdoor = 2
    }

    /// <summary>
    /// The values are fixed at 38 and 64 with no 0 member, so a default value is unnamed.
    /// </summary>
    internal enum WarningIndicator
    {
        EngineeringData = 38,
        UnofficialModel = 64
    }
}
