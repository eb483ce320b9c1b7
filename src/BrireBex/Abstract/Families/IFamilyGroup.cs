/*
 * Describes one group of family view models under a FamilyGroup value, with a display name and
 * flags for showing it and for offering select-all.
 */
namespace BrireBex.Abstract.Families
{
    using System.Collections.Generic;
    using BrireBex.SelectObjects;

    internal interface IFamilyGroup
    {
        FamilyGroup FamilyGroup { get; set; }
        string DisplayName { get; set; }
        bool IsShown { get; set; }
        bool IsSelectAll { get; set; }
        bool DisplaySelectAllOption { get; set; }
        IEnumerable<IFamilyViewModel> Families { get; set; }
    }
}
