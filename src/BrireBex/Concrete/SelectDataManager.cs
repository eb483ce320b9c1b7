using System.Collections.Generic;
using System.Linq;
using BrireBex.Abstract;
using BrireBex.SelectObjects;
using FileReader.Abstract;

namespace BrireBex.Concrete
{
    /// <summary>
    /// Serves the API from the loaded catalogue.
    /// </summary>
    internal class SelectDataManager : ISelectDataManager
    {
        private readonly ISelectData _selectData;

        public SelectDataManager(ISelectData selectData)
        {
            _selectData = selectData;
        }

        public DataVersionInfo VersionInfo => _selectData.VersionInfo;

        public List<Refrigerant> Refrigerants => _selectData.Refrigerants;

        public List<PowerSupply> PowerSupplies => _selectData.PowerSupplies;

        public List<Family> Families => _selectData.Families;

        public List<Compressor> Compressors => _selectData.Compressors;

        public List<CondensingUnit> CondensingUnits => _selectData.CondensingUnits;

        public Compressor GetCompressorByIndex(int index) => _selectData.GetCompressorByIndex(index);

        public Compressor GetCompressorByNonUniqueId(int nonUniqueId) => _selectData.GetCompressorByNonUniqueId(nonUniqueId);

        public Compressor GetCompressorByName(string name, Refrigerant refrigerant, PowerSupply powerSupply) => _selectData.GetCompressorByName(name, refrigerant, powerSupply);

        public BaseModel GetCondensingUnitByIndex(int index) => _selectData.GetCondensingUnitByIndex(index);

        public BaseModel GetCondensingUnitByName(string name, Refrigerant refrigerant, PowerSupply powerSupply) => _selectData.GetCondensingUnitByName(name, refrigerant, powerSupply);

        /// <summary>
        /// An unknown index gives null, so callers can report the refrigerant as not found.
        /// </summary>
        public Refrigerant GetRefrigerantByIndex(int index) => Refrigerants.FirstOrDefault(r => r.index == index);

        /// <summary>
        /// An unknown index gives null, so callers can report the power supply as not found.
        /// </summary>
        public PowerSupply GetPowerSupplyByIndex(int index) => PowerSupplies.FirstOrDefault(p => p.index == index);
    }
}
