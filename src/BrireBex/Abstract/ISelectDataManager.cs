using System.Collections.Generic;
using BrireBex.SelectObjects;

namespace BrireBex.Abstract
{
    /// <summary>
    /// The loaded catalogue as the API sees it.
    /// </summary>
    internal interface ISelectDataManager
    {
        DataVersionInfo VersionInfo { get; }

        List<Refrigerant> Refrigerants { get; }

        List<PowerSupply> PowerSupplies { get; }

        List<Family> Families { get; }

        List<Compressor> Compressors { get; }

        List<CondensingUnit> CondensingUnits { get; }

        Compressor GetCompressorByIndex(int index);

        Compressor GetCompressorByNonUniqueId(int nonUniqueId);

        Compressor GetCompressorByName(string name, Refrigerant refrigerant, PowerSupply powerSupply);

        BaseModel GetCondensingUnitByIndex(int index);

        BaseModel GetCondensingUnitByName(string name, Refrigerant refrigerant, PowerSupply powerSupply);

        Refrigerant GetRefrigerantByIndex(int index);

        PowerSupply GetPowerSupplyByIndex(int index);
    }
}
