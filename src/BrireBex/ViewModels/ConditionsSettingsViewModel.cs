using BrireBex.SelectObjects;

namespace BrireBex.ViewModels
{
    /// <summary>
    /// The front end's selection and condition inputs, in Units. BaseModel is null until a model is
    /// chosen.
    /// </summary>
    internal class ConditionsSettingsViewModel
    {
        public BaseModelViewModel BaseModel { get; set; }

        public FamilyTypeSelectionViewModel SelectedFamilyType { get; set; }

        public ProductGroup View { get; set; }

        /// <summary>
        /// True when the chosen model is rated as a compressor: the compressor view, or an HLR
        /// unit in the condensing unit view.
        /// </summary>
        public bool IsCompressorOrHlr { get; set; }

        public bool ShowComponentManufacturerFilter { get; set; }

        /// <summary>
        /// A CapacityRequirementType value.
        /// </summary>
        public int CapRequirementType { get; set; }

        public bool MusselAutoModeAvailable { get; set; }

        public bool MusselAutoMode { get; set; }

        public MeasurementUnits Units { get; set; }

        public bool CondIsTemp { get; set; }

        public double? CondensingTemp { get; set; }

        public double? CondensingPressure { get; set; }

        /// <summary>
        /// A CycleOption value.
        /// </summary>
        public int CycleOptionIndex { get; set; }
    }
}
