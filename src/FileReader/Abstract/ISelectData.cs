/*
 * Declares read access to a loaded catalogue. It exposes the version info and the lists of
 * refrigerants, power supplies, families, compressors and condensing units. It looks up a single
 * compressor by index, by id or by name, and a single condensing unit by index or by name. Each
 * lookup by name also takes a refrigerant and a power supply.
 */
using System.Collections.Generic;
using BrireBex.SelectObjects;

namespace FileReader.Abstract
{
    /// <summary>
    /// The loaded catalogue (FileReader.Concrete.SelectData).
    /// </summary>
    internal interface ISelectData
    {
        DataVersionInfo VersionInfo { get; }

        List<Refrigerant> Refrigerants { get; }

        List<PowerSupply> PowerSupplies { get; }

        List<Family> Families { get; }

        List<Compressor> Compressors { get; }

        List<CondensingUnit> CondensingUnits { get; }

        Compressor GetCompressorByIndex(int compressorIndex);

        Compressor GetCompressorByNonUniqueId(int id);

        Compressor GetCompressorByName(string compressorName, Refrigerant refrigerant, PowerSupply powerSupply);

        BaseModel GetCondensingUnitByIndex(int condensingUnitId);

        BaseModel GetCondensingUnitByName(string condensingUnitName, Refrigerant refrigerant, PowerSupply powerSupply);
    }
}
