/*
 * Holds the family selection for one product group view. Built-in families are tracked by int
 * index and custom families by Guid, alongside a display structure and legacy fields.
 */
using BrireBex.Models;
using BrireBex.SelectObjects;
using BrireBex.ViewModels.Families;
using System;
using System.Collections.Generic;

namespace BrireBex.ViewModels
{
    class FamilySettingsViewModel : ViewModelBase
    {
        #region Properties
        public ProductGroup View { get; set; }

        public ProjectLegacyFields LegacyFields { get; set; }

        public FamilyDisplayViewModel Structure { get; set; }

        public bool ShowCustomFamilies { get; set; }

        public List<int> SelectedFamilyIndexes { get; set; }

        /// <summary>
        /// Custom families are identified by Guid, unlike the int indexes used for the built-in
        /// families above.
        /// </summary>
        public List<Guid> SelectedCustomFamilyIndexes { get; set; }

        #endregion

        public FamilySettingsViewModel()
        {
            // Both selection lists and Structure are created here. LegacyFields stays null until
            // it is set.
            SelectedFamilyIndexes = new List<int>();
            SelectedCustomFamilyIndexes = new List<Guid>();
            Structure = new FamilyDisplayViewModel();
        }
    }
}
