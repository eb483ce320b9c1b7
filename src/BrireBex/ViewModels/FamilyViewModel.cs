using BrireBex.SelectObjects;

namespace BrireBex.ViewModels
{
    class FamilyViewModel : ViewModelBase
    {
        #region Properties

        public int Index { get; set; }

        public string Name { get; set; }

        public FamilyGroup Group { get; set; }

        public CategoryType CategoryType { get; set; }

        public FamilyKind FamilyKind { get; set; }

        public FamilySection FamilySection { get; set; }

        public int SetIndex { get; set; }

        public bool IsUniqueSelection { get; set; }

        public bool AllowSelectionWithinGroup { get; set; }

        public bool IsHlr { get; set; }

        public string TitleKey
        {
            get
            {
                // Condensing unit indexes are shifted down by 1000 and component indexes by 2000.
                // Other kinds use the index unchanged. For example, a CondensingUnit with Index
                // 1005 gives "[key.FamilyNameUnit_5]", and a Component with Index 2003 gives
                // "[key.FamilyNameValve_3]".
                if (FamilyKind == FamilyKind.CondensingUnit)
                    return $"[key.FamilyNameUnit_{Index - 1000}]";

                return FamilyKind == FamilyKind.Component ? $"[key.FamilyNameValve_{Index - 2000}]" : $"[key.FamilyNameComp_{Index}]";
            }
        }

        public string ToolTipKey
        {
            get
            {
                // This uses the same offsets as TitleKey but returns the bare key without the
                // bracket wrapper. For example, Index 1005 gives "FamilyNameUnitTooltip_5".
                if (FamilyKind == FamilyKind.CondensingUnit)
                    return $"FamilyNameUnitTooltip_{Index - 1000}";

                return FamilyKind == FamilyKind.Component ? $"FamilyNameValveTooltip_{Index - 2000}" : $"FamilyNameCompTooltip_{Index}";
            }
        }

        #endregion

        public FamilyViewModel()
        {
            Name = string.Empty;
        }
    }
}
