/*
 * Marks which component family types a selection covers, using settable flags plus two derived
 * flags that group related types.
 */
namespace BrireBex.ViewModels
{
    class FamilyTypeSelectionViewModel
    {
        public bool IsSuctionDuty { get; set; }

        public bool IsLiquidHeadPressureDuty { get; set; }

        public bool IsHotGasBypass { get; set; }

        public bool IsHotGasBypassRegulator { get; set; }

        public bool IsHeatReclaim { get; set; }

        public bool IsOilManagement { get; set; }

        public bool IsLiquidLineFilterDrier { get; set; }

        public bool IsSuctionLineFilterDrier { get; set; }

        /// <summary>
        /// This is derived and cannot be set: it is true when either the suction line or the liquid
        /// line filter drier flag is set.
        /// </summary>
        public bool IsFilterDrier => IsSuctionLineFilterDrier || IsLiquidLineFilterDrier;

        public bool IsLiquidLineSolenoid { get; set; }

        public bool IsHotGasSolenoid { get; set; }

        public bool IsSuctionLineSolenoid { get; set; }

        /// <summary>
        /// This is derived: it is true when any of the three solenoid flags is set.
        /// </summary>
        public bool IsSolenoid => IsLiquidLineSolenoid || IsHotGasSolenoid || IsSuctionLineSolenoid;

        public bool IsSuctionAccumulator { get; set; }

        public bool IsOilSeparator { get; set; }

        public bool IsObbemexLiquidInjection { get; set; }

        public bool IsEvapBypassRegulator { get; set; }
    }
}
