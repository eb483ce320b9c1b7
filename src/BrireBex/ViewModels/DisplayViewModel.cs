/*
 * Turns one ConditionsSettingsViewModel into a set of flags that decide which inputs, filters and
 * result panels appear. All flags are worked out in the constructor from the current view, the
 * selected base model and the selected family type. Most have no setter, so a new instance is
 * needed when the conditions change. Only the two required-capacity flags can be changed
 * afterwards. Several flags read flags assigned earlier, so the order of assignments in the
 * constructor matters.
 */
using BrireBex.SelectObjects;
using BrireBex.Services;

namespace BrireBex.ViewModels
{
    class DisplayViewModel
    {
        #region Membership to tabs

        public bool ShowAmbient { get; }
        public bool ShowSuction { get; }
        public bool ShowEvap { get; }
        public bool ShowCond { get; }
        public bool ShowLiqOrSubcooling { get; }
        public bool ShowSystemPressureDrop { get; }
        public bool ShowSystemCoolingCapacity { get; }
        public bool ShowObbemexFilters { get; }
        public bool ShowObbemexLiquidInjectionHotGasBypass { get; }
        public bool ShowPowerSelection { get; }
        public bool ShowModelsFilter { get; }
        public bool ShowCVInputs { get; }
        public bool ShowDischargeLinePd { get; }
        public bool ShowOperatingConditions { get; }
        public bool ShowExtendedOperatingConditions { get; }
        public bool ShowOverviewHeaders { get; }
        public bool ShowTables { get; }
        public bool ShowComponentManufacturerFilter { get; }

        public bool DisplayForMusselAutoMode { get; }
        public bool ShowTranscritOpConds { get; }
        public bool ShowFixSpeedOption { get; }
        public bool ResultsAvailable { get; }
        public bool ShowCoolingReqCapacity { get; set; }
        public bool ShowHeatingReqCapacity { get; set; }
        public bool ShowRequiredPressureDiff { get; }
        public bool ShowBypassCoolingCapacity { get; }
        public bool ShowCapacityHeatReclaim { get; }
        public bool ShowEvaporatorCoolingCapacity { get; }
        public bool ShowRequiredPressureDrop { get; }
        public bool ShowDiffPressAcrossComponent { get; }
        public bool ShowRequirementInput { get; }
        public bool ShowFlashTankTempForCond { get; }
        public bool ShowSystemCycleOption { get; }
        public bool ShowSystemChargeCalculator { get; }

        #endregion

        /// <summary>
        /// Model checks use ?. compared with == true or != true. With a null BaseModel, every "is
        /// X" test is false and every "is not X" test is true. For example, with no model ShowEvap
        /// and ShowOverviewHeaders both come out true.
        /// </summary>
        public DisplayViewModel(ConditionsSettingsViewModel conditions)
        {
            // Results need both a base model and a product group other than NotSet.
            ResultsAvailable = (conditions.BaseModel != null) && (conditions.View != ProductGroup.NotSet);
            // The ambient input belongs to the Condensing Units view, except when the conditions
            // mark a compressor or HLR.
            ShowAmbient = (conditions.View == ProductGroup.CondensingUnits) && !conditions.IsCompressorOrHlr;
            ShowSuction = (conditions.View != ProductGroup.Components);
            // The evaporating input shows in every view. It is hidden only for hot gas bypass,
            // transcritical valve and transcritical heat reclaim models.
            ShowEvap =!(conditions.BaseModel?.IsHotGasBypass == true || conditions.BaseModel?.IsTranscritValve == true || conditions.BaseModel?.IsHeatReclaimTranscrit == true);
            // The condensing input is limited to the Components view, and is left out for
            // transcritical valves, hot gas solenoids and suction accumulators.
            ShowCond = !conditions.IsCompressorOrHlr && (conditions.View == ProductGroup.Components) && 
                        !(conditions.BaseModel?.IsTranscritValve == true || conditions.BaseModel?.IsHotGasSolenoid == true || conditions.BaseModel?.IsSuctionAccumulator == true);
            // Heat reclaim models drop the liquid or subcooling input unless they are also
            // transcritical heat reclaim models. Every other listed component type drops it.
            ShowLiqOrSubcooling = !conditions.IsCompressorOrHlr &&
                                  (conditions.View == ProductGroup.Components) &&
                                  !((conditions.BaseModel?.IsHotGasBypass == true) || ((conditions.BaseModel?.IsHeatReclaim == true) && (conditions.BaseModel?.IsHeatReclaimTranscrit != true)) || (conditions.BaseModel?.IsSuctionLineFilterDrier == true) || (conditions.BaseModel?.IsHotGasSolenoid == true) || (conditions.BaseModel?.IsSuctionAccumulator == true) || (conditions.BaseModel?.IsOilSeparator == true) || (conditions.BaseModel?.IsHotGasBypassRegulator == true) || (conditions.BaseModel?.IsEvapBypassRegulator == true));
            // Obbemex liquid injection is matched here by family id, not by a type flag.
            ShowSystemPressureDrop = ((conditions.View == ProductGroup.Components) && ((conditions.BaseModel?.IsHotGasBypass != true) && (conditions.BaseModel?.IsTranscritValve != true)
                                  &&((conditions.BaseModel?.IsSuctionLineFilterDrier != true) 
                                  && (conditions.BaseModel?.IsSolenoid != true) && (conditions.BaseModel?.IsSuctionAccumulator != true) 
                                  && (conditions.BaseModel?.IsOilSeparator != true) && (conditions.BaseModel?.FamilyId != (int)ProductFamily.ObbemexLiquidInjection) && (conditions.BaseModel?.IsHotGasBypassRegulator != true) && (conditions.BaseModel?.IsEvapBypassRegulator != true))));
            // The system cooling capacity input is offered only for solenoid valves in the
            // Components view.
            ShowSystemCoolingCapacity = (conditions.View == ProductGroup.Components) && conditions.BaseModel?.IsSolenoid == true;
            ShowObbemexFilters = (conditions.View == ProductGroup.Components) && ((conditions.BaseModel?.IsObbemexLiquidInjection == true) || (conditions.BaseModel?.IsHotGasBypassRegulator == true) || (conditions.BaseModel?.IsEvapBypassRegulator == true));
            // Unlike most flags here, this one ignores the view and checks only the family id.
            ShowObbemexLiquidInjectionHotGasBypass = (conditions.BaseModel?.FamilyId == (int)ProductFamily.ObbemexLiquidInjection);
            ShowPowerSelection = (conditions.View != ProductGroup.Components);
            ShowModelsFilter = (conditions.View != ProductGroup.Components);
            // Transcritical valves get the CV inputs only in the Components view, and only once
            // ResultsAvailable is true.
            ShowCVInputs = (conditions.BaseModel?.IsTranscritValve == true) && ResultsAvailable && (conditions.View == ProductGroup.Components);
            // Oil management models hide the operating conditions and the overview headers.
            ShowOperatingConditions = ResultsAvailable && (conditions.BaseModel?.IsOilManagement != true);
            ShowOverviewHeaders = (conditions.BaseModel?.IsOilManagement != true);
            // This reads ShowCVInputs, so it must stay after that assignment. Tables are hidden
            // while CV inputs show, and also for oil management and suction line filter drier
            // models.
            ShowTables = !ShowCVInputs && (conditions.BaseModel?.IsOilManagement != true) && (conditions.BaseModel?.IsSuctionLineFilterDrier != true);
            ShowComponentManufacturerFilter = conditions.ShowComponentManufacturerFilter;
            // These two required-capacity flags have setters. Each needs the Compressors view and
            // its own capacity requirement type.
            ShowCoolingReqCapacity = ((conditions.View == ProductGroup.Compressors) && (conditions.CapRequirementType == (int)CapacityRequirementType.Cooling));
            ShowHeatingReqCapacity = ((conditions.View == ProductGroup.Compressors) && (conditions.CapRequirementType == (int)CapacityRequirementType.Heating));
            ShowRequiredPressureDiff = ((conditions.View == ProductGroup.Components) && (conditions.BaseModel?.IsSolenoid == true));
            // The following component inputs test SelectedFamilyType instead of BaseModel, so they
            // depend on the chosen family type and not on a picked model.
            ShowBypassCoolingCapacity = ((conditions.View == ProductGroup.Components) && ((conditions.SelectedFamilyType?.IsHotGasBypassRegulator == true)||(conditions.SelectedFamilyType?.IsHotGasBypass == true)));
            ShowCapacityHeatReclaim = ((conditions.View == ProductGroup.Components) && (conditions.SelectedFamilyType?.IsHeatReclaim == true));
            ShowEvaporatorCoolingCapacity = ((conditions.View == ProductGroup.Components) && (conditions.SelectedFamilyType?.IsLiquidHeadPressureDuty == true));
            ShowRequiredPressureDrop= ((conditions.View == ProductGroup.Components) && ((conditions.SelectedFamilyType?.IsLiquidHeadPressureDuty == true) || (conditions.SelectedFamilyType?.IsHotGasBypass == true) || (conditions.SelectedFamilyType?.IsHotGasBypassRegulator == true) || (conditions.SelectedFamilyType?.IsHeatReclaim == true)));
            ShowDiffPressAcrossComponent= ((conditions.View == ProductGroup.Components) && (conditions.SelectedFamilyType?.IsFilterDrier == true));
            ShowFlashTankTempForCond = ((conditions.View == ProductGroup.Components) && (conditions.BaseModel?.IsCo2ElectroPWM == true));
            // Mussel auto mode counts only when it is both available and switched on.
            DisplayForMusselAutoMode = conditions.MusselAutoModeAvailable && conditions.MusselAutoMode;
            // A null model counts as not compatible with the system charge calculator.
            ShowSystemChargeCalculator = conditions.BaseModel?.IsSystemChargeCompatible ?? false;
            // This reads ShowRequiredPressureDiff, set above. As a result, the requirement input
            // and the required pressure difference input never show at the same time.
            ShowRequirementInput = !ShowRequiredPressureDiff && !(conditions.BaseModel?.IsTranscritValve == true);
            ShowSystemCycleOption= ((conditions.View == ProductGroup.Compressors) && conditions.BaseModel?.IsBoosterCycleCompatible == true);
            // Extended operating conditions need a booster-compatible model in the Compressors or
            // Condensing Units view, with the Standard cycle option chosen.
            ShowExtendedOperatingConditions = ((conditions.View == ProductGroup.Compressors || conditions.View == ProductGroup.CondensingUnits) && conditions.BaseModel?.IsBoosterCycleCompatible == true && conditions.CycleOptionIndex == (int)CycleOption.Standard);

            // In the Components view, transcritical valves and transcritical heat reclaim models
            // always get the transcritical operating conditions.
            if (((conditions.BaseModel?.IsTranscritValve ?? false) || (conditions.BaseModel?.IsHeatReclaimTranscrit ?? false)) && (conditions.View == ProductGroup.Components))
            {
                ShowTranscritOpConds = true;
            }
            else if (conditions.BaseModel != null && conditions.BaseModel.Index > -1 && conditions.BaseModel.Refrigerant.IsCO2 &&
                     conditions.BaseModel.IsTL && conditions.View == ProductGroup.Compressors)
            {
                // For a CO2 TL compressor with an index above -1, the critical temperature and
                // pressure are converted from SI into the user's units. This lets them be compared
                // directly with the condensing values as entered.
                double critTemp = UnitConversions.ConvertFromSI(conditions.BaseModel.Refrigerant.CritTemp, Params.Temperature, conditions.Units);
                double critPress = UnitConversions.ConvertFromSI(conditions.BaseModel.Refrigerant.CritPress, Params.EvapPressure, conditions.Units);

                //If it is set to automode we want to use target pressure
                if (conditions.MusselAutoModeAvailable && conditions.MusselAutoMode)
                {
                    // In auto mode only the condensing pressure is compared. A missing value is
                    // read as 0.
                    ShowTranscritOpConds = conditions.CondensingPressure.GetValueOrDefault() >= critPress;
                }
                else
                {
                    // Otherwise CondIsTemp picks temperature or pressure for the comparison.
                    // Reaching the critical value exactly already counts: a condensing temperature
                    // equal to the converted critical temperature gives true.
                    ShowTranscritOpConds = (conditions.CondIsTemp && (conditions.CondensingTemp.GetValueOrDefault() >= critTemp))
                           || (!conditions.CondIsTemp && (conditions.CondensingPressure.GetValueOrDefault() >= critPress));
                }
            }
            else
            {
                // Any other model or view never shows transcritical conditions.
                ShowTranscritOpConds = false;
            }

            // This must come after the transcritical block and after DisplayForMusselAutoMode. The
            // discharge line pressure drop is hidden when either of them is true.
            ShowDischargeLinePd = !ShowTranscritOpConds && !DisplayForMusselAutoMode;

            // The fixed speed option appears only for tandem models that are Mussel compressors in
            // the Compressors view or Mussel units in the Condensing Units view. In every other
            // case it keeps its default of false.
            if ((conditions.View == ProductGroup.Compressors && (conditions.BaseModel?.IsMusselCompressor ?? false)) || (conditions.View == ProductGroup.CondensingUnits && (conditions.BaseModel?.IsMusselUnit ?? false)))
            {
                if (conditions.BaseModel?.IsTandemCompressor == true)
                {
                    ShowFixSpeedOption = true;
                } 
            }
        }
    }
}
