/*
 * Describes a family display split into compressor, condensing-unit and component sections, each
 * paired with a method that returns that part's visibility as a string.
 */
namespace BrireBex.Abstract.Families
{
    using System.Collections.Generic;

    internal interface IFamilyDisplay
    {
        IEnumerable<IFamilySection> CompressorSections { get; set; }
        IEnumerable<IFamilySection> CondensingUnitSections { get; set; }
        IEnumerable<IFamilySection> ComponentSections { get; set; }

        string GetCompressorVisibility();

        string GetCondensingUnitVisibility();

        string GetComponentVisibility();
    }
}
