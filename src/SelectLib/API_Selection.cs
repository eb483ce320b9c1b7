/*
 * Declares the IAPI interface across several partial blocks, together with the integer option,
 * result and error enums used with it. IAPI sets language and measurement units and offers Find
 * methods for refrigerants, power supplies, families, languages and products. It also makes a
 * compressor or condensing unit active and exposes it alongside the operating conditions. C#
 * merges the attributes on the empty partial block with IAPI's other declarations, so IAPI is a
 * single COM-visible IDispatch interface. IApiOpConditions is a separate IDispatch interface whose
 * members carry fixed DispIds.
 */
namespace SelectLib
{
    using System;
    using System.Runtime.InteropServices;
    using BrireBex;
    using BrireBex.Mobile;
    using BrireBex.SelectObjects;
    using SelectConfiguration;

    public partial interface IAPI
    {
        string SelectedLanguage { get; }

        int SelectedMeasurementUnits { get; }

        void SetLanguage(string twoLetterIsoLanguageCode);

        void SetMeasurementUnits(int measurementUnits);

        /// <summary>
        /// A product is made active either by id alone or by a name narrowed by refrigerant, power
        /// supply and family ids.
        /// </summary>
        void SetActiveCompressorById(int webId);
        void SetActiveCompressorByName(string name, int refrigerantId, int powerSupplyId, int familyId);
        void SetActiveCondensingUnitById(int webId);
        void SetActiveCondensingUnitByName(string name, int refrigerantId, int powerSupplyId, int familyId);
    }

    public partial interface IAPI
    {
        /// <summary>
        /// Each Find method takes its index by ref, so the call may change the caller's variable.
        /// It returns its record through out parameters, which C# requires it to assign before
        /// returning.
        /// </summary>
        void FindRefrigerant(ref int index, out int ID, out string name, out bool isGlide);

        void FindPowerSupply(ref int index, out int ID, out string name, out int frequency, out int phases, out double nominalVoltage);

        void FindFamily(int productType, ref int index, out int ID, out string name);

        void FindAvailableLanguage(ref int index, out string twoLetterIsoLanguageCode);

        void FindProduct(ref int index, int refrigerantId, int powerSupplyId, int familyId, out int productId, out int productType, out string name);

        void FindCompressorBySystemDesign(ref int index, int refrigerantId, int powerSupplyId, int familyId, int systemDesign, out int productId, out int productType, out string name);

        void FindUnitBySystemDesign(ref int index, int refrigerantId, int powerSupplyId, int familyId, int systemDesign, out int productId, out int productType, out string name);
    }

    /// <summary>
    /// Presets start at 1, so 0 has no name.
    /// </summary>
    internal enum ApiOpCondPreset
    {
        En_Lt = 1,
        En_Mt = 2,
        En_Ht = 3,
        Ahri_Lt = 4,
        Ahri_Mt = 5,
        Ahri_Ht = 6,
    }

    public partial interface IAPI
    {
        /// <summary>
        /// Get-only on the interface, so callers can read these but cannot replace them.
        /// </summary>
        ICompressor ActiveCompressor { get; }

        ICondensingUnit ActiveCondensingUnit { get; }

        IApiOpConditions OpConds { get; }
    }

    /// <summary>
    /// Compressor 0 and CondensingUnit 1 match ProductClass and BaseModelType, not FamilyKind or
    /// ProductGroup, which start at 1.
    /// </summary>
    internal enum ApiProductType
    {
        Compressor,
        CondensingUnit,
    }

    /// <summary>
    /// Same order and values as TemperatureRef: DewPoint 0, then ArthMeanTemp at 1.
    /// </summary>
    internal enum ApiTemperatureReferences
    {
        DewPoint,
        ArthMeanTemp
    }

    internal enum ApiResultType
    {
        Capacity = 0,
        Power = 1,
        Current = 2,
        MassFlow = 3,
        HeatRejection = 4,
        CondensingTemp = 5,

        /// <summary>
        /// ErrorCode stands apart at 100, leaving 6 to 99 unused.
        /// </summary>
        ErrorCode = 100
    }

    /// <summary>
    /// Errors are mostly negative, -1 to -25 and -27 with -26 unused, while 1 and 16 to 21 are
    /// positive codes listed among them.
    /// </summary>
    internal enum ApiErrorCode : int
    {
        NoError = 0,
        ReducedSuperheatOrAdditionalCoolingRequired = 1,

        EvapPressureOutOfRange = -1,
        PressureRatioOutOfRange = -2,
        DischPressureTooLowOrDataUnavailable = -3,
        DischPressureTooHigh = -4,
        OutOfApplicationRange = -5,
        SuperheatTooLow = -6,
        /// <summary>
        /// -7, -8 and -9 equal ErrorCode's NoSuchRefrigerant, NoSuchModel and NoSuchPowerSupply.
        /// </summary>
        RefrigerantNotFound = -7,
        CompressorNotFound = -8,
        CompressorNotAvailableWithSelectedFrequency = -9,
        NegativePressureDifference = -10,
        CondenserRatingTooLow = -11,
        TooManyIterations = -12,
        LiquidTempTooHigh = -13,
        LiquidTempOrSubcoolingTooLow = -14,
        LiquidSubcoolingTooHigh = -15,
        SuctionGasSuperheatTooHigh = -16,
        /// <summary>
        /// Positive 16, unlike its negative neighbours, so a code &lt; 0 test passes over it.
        /// </summary>
        LowSuctionGasSuperheatRiskZone = 16,
        LowCond = -17,
        CondensingTempTooHigh = -18,
        FlashTankPressureOutOfRange = -19,
        PowerTooHigh = -20,
        DischTempTooHigh = -21,
        SpeedTooLow = -22,
        SpeedTooHigh = -23,
        WorkingHoursLimitReached = -24,
        LoadTooLow = -25,
        /// <summary>
        /// Shares -27 with ItemNotSelected, so Enum.ToString on -27 may give either name, and a
        /// switch cannot list both.
        /// </summary>
        CouldNotOpenDatabase = -27,
        // The compressor's table errors write -27 in the same situation.
        ItemNotSelected = -27,
        /// <summary>
        /// Positive codes continue here from 17 to 21 and do not match ErrorCode, where
        /// IntermediatePressValueNotAllowed is 6, not 18.
        /// </summary>
        EVISystemLessSetup = 17,
        IntermediatePressValueNotAllowed = 18,
        IntermediatePressValueNotAllowedInjMf = 19,
        MaximumIntermediatePressInUse = 20,
        IncompatibleMultiStageCycle = 21,
    }

    [System.Runtime.InteropServices.Guid("9A048A48-D1BC-4144-9C2F-1B949828775A")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IAPI
    {
    }

    internal enum ApiMultiStageCycleOption
    {
        CycleOptionAuto = 0,
        CycleOptionCascade = 1,
        CycleOptionBooster = 2
    }

    /// <summary>
    /// IDispatch clients bind to the member DispIds by number, so each id must stay as declared
    /// even if members are reordered.
    /// </summary>
    [ComVisible(true)]
    [Guid("ED8619BD-112B-4484-BAF9-286DF0BE3971")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IApiOpConditions
    {
        /// <summary>
        /// DispIds step by 2 from here through 0x6002002C.
        /// </summary>
        [DispId(0x60020000)]
        Double EvaporatingTemperature { get; set; }

        [DispId(0x60020002)]
        Double EvaporatingPressure { get; set; }

        [DispId(0x60020004)]
        Boolean UseEvapTemp { get; set; }

        [DispId(0x60020006)]
        Double CondensingTemperature { get; set; }

        [DispId(0x60020008)]
        Double CondensingPressure { get; set; }

        [DispId(0x6002000A)]
        Boolean UseCondTemp { get; set; }

        [DispId(0x6002000C)]
        Double SuctionGasReturn { get; set; }

        [DispId(0x6002000E)]
        Double SuctionSuperheat { get; set; }

        [DispId(0x60020010)]
        Boolean UseSGR { get; set; }

        [DispId(0x60020012)]
        Double LiquidTemperature { get; set; }

        [DispId(0x60020014)]
        Double Subcooling { get; set; }

        [DispId(0x60020016)]
        Double CoolGasTemperature { get; set; }

        [DispId(0x60020018)]
        Boolean UseLiquidTemp { get; set; }

        [DispId(0x6002001A)]
        Double Ambient { get; set; }

        [DispId(0x6002001C)]
        Boolean IsMidPoint { get; set; }

        [DispId(0x6002001E)]
        Double SpeedHz { get; set; }

        [DispId(0x60020020)]
        int PercentLoaded { get; set; }

        [DispId(0x60020022)]
        Boolean UseOptimizedPressure { get; set; }

        [DispId(0x60020024)]
        int VapourInjSetup { get; set; }

        [DispId(0x60020026)]
        Double IntermediateSuctionSuperheat { get; set; }

        [DispId(0x60020028)]
        Double IntermediateDewTemperature { get; set; }

        [DispId(0x6002002A)]
        Double IntermediateAbsPressure { get; set; }

        [DispId(0x6002002C)]
        Boolean UseIntermTemp { get; set; }

        /// <summary>
        /// Declared before SetToPreset yet numbered 0x60020030, which comes after SetToPreset's
        /// 0x6002002E.
        /// </summary>
        [DispId(0x60020030)]
        Boolean TandemFixSpeedCompressorOpStatus { get; set; }

        [DispId(0x6002002E)]
        void SetToPreset(int productType, int presetType);

        /// <summary>
        /// From here DispIds step by 1, from 0x60020031 to 0x60020033, so the next one after them
        /// is 0x60020034.
        /// </summary>
        [DispId(0x60020031)]
        int MultiStageCycleConfiguration { get; set; }

        [DispId(0x60020032)]
        Double FlashTankAbsPressure { get; set; }

        [DispId(0x60020033)]
        Double RequiredCapacity { get; set; }
    }
}
