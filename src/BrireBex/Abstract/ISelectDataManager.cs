using BrireBex.SelectObjects;
using FileReader.Abstract;

namespace BrireBex.Abstract
{
    /// <summary>
    /// The loaded catalogue as the API sees it.
    /// </summary>
    internal interface ISelectDataManager : ISelectData
    {
        Refrigerant GetRefrigerantByIndex(int index);

        PowerSupply GetPowerSupplyByIndex(int index);
    }
}
