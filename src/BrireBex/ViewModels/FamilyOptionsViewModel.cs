/*
 * Holds the list of every family available to choose from.
 */
using System.Collections.Generic;

namespace BrireBex.ViewModels
{
    class FamilyOptionsViewModel : ViewModelBase
    {
        #region Properties
        public List<FamilyViewModel> AllFamilies { get; set; }

        #endregion

        public FamilyOptionsViewModel()
        {
            // The list starts empty, not null.
            AllFamilies = new List<FamilyViewModel>();
        }
    }
}
