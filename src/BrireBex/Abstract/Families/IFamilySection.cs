/*
 * Describes one FamilySection holding family groups, with a display name and a shown flag;
 * ImagePath can only be read, while every other member can also be set.
 */
namespace BrireBex.Abstract.Families
{
    using System.Collections.Generic;
    using BrireBex.SelectObjects;

    internal interface IFamilySection
    {
        FamilySection Section { get; set; }
        string DisplayName { get; set; }
        IEnumerable<IFamilyGroup> Groups { get; set; }
        bool IsShown { get; set; }
        bool ModifyForAsiaVersion { get; set; }
        string ImagePath { get; }
    }
}
