/*
 * Exposes a data set through get-only properties: version info, int-keyed dictionaries for
 * refrigerants, families, power supplies, products and their supporting records, and two lists.
 * Compressors and HiddenCompressors are separate dictionaries of the same Compressor type, so an
 * entry held only in one is not found through the other.
 */
namespace BrireBex.SelectObjects.Interfaces
{
    using System.Collections.Generic;

    internal interface IDataContainer
    {
        DataVersionInfo VersionInfo { get; }

        Dictionary<int, Refrigerant> Refrigerants { get; }

        Dictionary<int, Family> Families { get; }

        Dictionary<int, PowerSupply> PowerSupplies { get; }

        Dictionary<int, EnvelopeType> EnvelopeTypes { get; }

        Dictionary<int, Compressor> Compressors { get; }

        Dictionary<int, Compressor> HiddenCompressors { get; }

        Dictionary<int, CondensingUnit> CondensingUnits { get; }

        Dictionary<int, Component> Components { get; }

        Dictionary<int, MotorCode> MotorCodes { get; }

        Dictionary<int, TechHeader> TechHeaders { get; }

        List<ComponentFilter> ComponentFilters { get; }

        Dictionary<int, DrawingData> Drawings { get; }

        List<DayNightRecord> DayNightRecords { get; }
    }
}
