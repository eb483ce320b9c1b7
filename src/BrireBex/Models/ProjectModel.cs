/*
 * Holds the state of one selection project: the product view shown, and the refrigerants, power
 * supplies and families the project is narrowed to. It also holds many named filter switches,
 * valve selection codes, the operating conditions and the columns each selection list shows. It is
 * a plain data holder; its only method returns one of its own lists.
 */
using System;
using System.Collections.Generic;
using BrireBex.SelectObjects;

namespace BrireBex.Models
{
    /// <summary>
    /// A selection project: the chosen view, catalogue filters and operating conditions.
    /// </summary>
    internal class ProjectModel
    {
        public ProductGroup View { get; set; }

        /// <summary>
        /// Index of the project's chosen model in the current view, if any.
        /// </summary>
        public int? BaseModelIndex { get; set; }

        /// <summary>
        /// Getter-only lists start empty and can never be reassigned, so callers fill them in
        /// place.
        /// </summary>
        public List<Refrigerant> SelectedRefrigerants { get; } = new List<Refrigerant>();

        public List<PowerSupply> SelectedPowerSupplies { get; } = new List<PowerSupply>();

        /// <summary>
        /// The family arrays start as empty arrays rather than null. Unlike the lists, they are
        /// changed by assigning a whole new array.
        /// </summary>
        public Family[] AvailableCompressorFamilies { get; set; } = new Family[0];

        public Family[] AvailableCondensingUnitFamilies { get; set; } = new Family[0];

        public Family[] AvailableComponentFamilies { get; set; } = new Family[0];

        public List<Guid> CustomFamilyIndexes { get; } = new List<Guid>();

        /// <summary>
        /// These two are not initialised, so until they are set they hold their enum's default
        /// value of zero.
        /// </summary>
        public ErpFilterOptions ErpFilter { get; set; }

        public ModelFilterOptions ModelFilter { get; set; }

        public int SelectedValveConnectionType { get; set; }

        public int SelectedValveSystemOfUnits { get; set; }

        public int SelectedValveMOPFlag { get; set; }

        public int SelectedValveEqualizerType { get; set; }

        public int SelectedValveValveType { get; set; }

        public string SelectedManufacturerFilter { get; set; }

        public string SelectedGroupFilter { get; set; }

        public string SelectedCompModelFilter { get; set; }

        public bool IsAdvanceSearchMode { get; set; }

        public string ModelNameFilter { get; set; }

        public bool IncludeLiquidReceiverFilter { get; set; }

        public bool IncludeACFilter { get; set; }

        public bool IncludeRefLTFilter { get; set; }

        public bool IncludeRefMTFilter { get; set; }

        public bool IncludeRefLTBoosterFilter { get; set; }

        public bool IncludeHeatingFilter { get; set; }

        public bool IncludePistonsFilter { get; set; }

        public bool IncludeScrollsFilter { get; set; }

        public bool IncludeOtherTechFilter { get; set; }

        public bool IncludeIndoorFilter { get; set; }

        public bool IncludeOutdoorFilter { get; set; }

        public bool IncludeStandardModelFilter { get; set; }

        public bool IncludeDigitalFilter { get; set; }

        public bool IncludeVariableSpeedFilter { get; set; }

        public bool IncludeVapourInjectionFilter { get; set; }

        public OpConditions OperatingConditions { get; set; }

        public List<SelectionListColumn> CompressorSelectionListDataColumns { get; } = new List<SelectionListColumn>();

        public List<SelectionListColumn> CondensingUnitSelectionListDataColumns { get; } = new List<SelectionListColumn>();

        /// <summary>
        /// Returns the live list, not a copy, so changes made through the result appear in
        /// CustomFamilyIndexes.
        /// </summary>
        public List<Guid> GetCustomFamilyIndexes() => CustomFamilyIndexes;
    }
}
