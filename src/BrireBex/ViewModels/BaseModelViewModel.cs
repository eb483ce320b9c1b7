using BrireBex.SelectObjects;

namespace BrireBex.ViewModels
{
    /// <summary>
    /// The chosen catalogue model as the display sees it. Component kinds come from the family's
    /// category; compressor kinds from the compressor (a condensing unit's own compressor).
    /// </summary>
    internal class BaseModelViewModel
    {
        private readonly BaseModel _model;

        public BaseModelViewModel(BaseModel model)
        {
            _model = model;
        }

        private Compressor Compressor => _model as Compressor ?? (_model as CondensingUnit)?.comp;

        private CategoryType Category => _model.family?.CategoryType ?? CategoryType.Unknown;

        private bool IsCO2 => _model.refrigerant?.IsCO2 == true;

        /// <summary>
        /// Negative for HLR units.
        /// </summary>
        public int Index => _model.index;

        public int FamilyId => _model.family?.index ?? -1;

        public Refrigerant Refrigerant => _model.refrigerant;

        public bool IsTL => Compressor?.isTL() == true;

        public bool IsHotGasBypass => Category == CategoryType.HotGasBypass;

        public bool IsHotGasBypassRegulator => Category == CategoryType.HotGasBypassRegulator;

        public bool IsEvapBypassRegulator => Category == CategoryType.EvapBypassRegulator;

        /// <summary>
        /// The high-pressure valve that holds a CO2 gas cooler's pressure.
        /// </summary>
        public bool IsTranscritValve => Category == CategoryType.ObbemexHPV;

        public bool IsHeatReclaim => Category == CategoryType.HeatReclaim;

        public bool IsHeatReclaimTranscrit => IsHeatReclaim && IsCO2;

        public bool IsHotGasSolenoid => Category == CategoryType.HotGasSolenoid;

        public bool IsSolenoid => Category == CategoryType.LiquidLineSolenoid || Category == CategoryType.HotGasSolenoid || Category == CategoryType.SuctionLineSolenoid;

        public bool IsSuctionAccumulator => Category == CategoryType.SuctionAccumulator;

        public bool IsSuctionLineFilterDrier => Category == CategoryType.SuctionLineFilterDrier;

        public bool IsOilSeparator => Category == CategoryType.OilSeparator;

        public bool IsOilManagement => Category == CategoryType.OilManagement;

        public bool IsObbemexLiquidInjection => Category == CategoryType.ObbemexLiquidInjection;

        /// <summary>
        /// An electronic expansion valve for CO2, which feeds the flash tank.
        /// </summary>
        public bool IsCo2ElectroPWM => Category == CategoryType.ObbemexElectroExpansion && IsCO2;

        public bool IsSystemChargeCompatible => (_model as CondensingUnit)?.SystemCharge != null;

        public bool IsBoosterCycleCompatible => _model.IsBoosterCycleCompatible;

        /// <summary>
        /// The CO2 medium-temperature scroll line (its vapour injection setups are the
        /// MusselEviSetupOptions, and its hidden tandems are resolved by the reader).
        /// </summary>
        public bool IsMusselCompressor => _model is Compressor && _model.IsNewCoolMediumTemp;

        public bool IsMusselUnit => _model is CondensingUnit && _model.IsNewCoolMediumTemp;

        public bool IsTandemCompressor => Compressor?.IsTandem == true;
    }
}
