using System;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A product family from header5.DWM. The classification gives the kind ('C' and 'H'
    /// compressors, 'U' condensing units, 'V' components), the type letter the brand, and the
    /// record's single-precision field a family code whose decimal digits are s SS T CC:
    /// CC the CategoryType, T the TechnologyType, SS the set index (10 = HLR) and s 1 for a
    /// LevelWater sub-category. For example 10211 is an HLR family of scrolls in category HLR.
    /// </summary>
    public class Family
    {
        public Family(string name, int index, char classification, double version, char type)
        {
            this.name = name;
            this.index = index;
            this.classification = classification;
            brand = type;
            int code = (int)Math.Round(version);
            CategoryType = code % 100 == 0 ? CategoryType.Unknown : (CategoryType)(code % 100);
            TechnologyType = (TechnologyType)(code / 100 % 10);
            SetIndex = code / 1000 % 100;
            SubCategoryType = code / 100000 == 1 ? SubCategoryType.LevelWater : SubCategoryType.Unknown;
        }

        public string name { get; }

        /// <summary>
        /// Unit families carry +1000 and component families +2000.
        /// </summary>
        public int index { get; }

        public char classification { get; }

        public char brand { get; }

        public CategoryType CategoryType { get; }

        public TechnologyType TechnologyType { get; }

        public int SetIndex { get; }

        public SubCategoryType SubCategoryType { get; }

        public FamilyKind FamilyKind
        {
            get
            {
                switch (classification)
                {
                    case 'C':
                    case 'H':
                        return FamilyKind.Compressor;
                    case 'U':
                        return FamilyKind.CondensingUnit;
                    case 'V':
                        return FamilyKind.Component;
                    default:
                        return FamilyKind.Unknown;
                }
            }
        }

        public UnitPlacementType UnitPlacementType
        {
            get
            {
                switch (CategoryType)
                {
                    case CategoryType.Indoor:
                        return UnitPlacementType.Indoor;
                    case CategoryType.Outdoor:
                    case CategoryType.OutdoorNetwork:
                        return UnitPlacementType.Outdoor;
                    default:
                        return UnitPlacementType.NotSet;
                }
            }
        }

        public override string ToString() => name;
    }
}
