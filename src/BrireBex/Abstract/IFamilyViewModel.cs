/*
 * Declares a selectable family entry with an index, name, category, kind, section and set index,
 * plus three selection-related flags.
 */
using BrireBex.SelectObjects;

namespace BrireBex.Abstract
{
    internal interface IFamilyViewModel
    {
        int Index { get; set; }
        string Name { get; set; }
        CategoryType CategoryType { get; set; }
        FamilyKind FamilyKind { get; set; }
        FamilySection FamilySection { get; set; }
        int SetIndex { get; set; }
        bool IsSelected { get; set; }
        bool IsUniqueSelection { get; set; }
        bool AllowSelectionWithinGroup { get; set; }

        /// <summary>
        /// This method sits beside the settable IsSelected property.
        /// </summary>
        void UpdateIsSelected(bool isSelected);
    }
}
