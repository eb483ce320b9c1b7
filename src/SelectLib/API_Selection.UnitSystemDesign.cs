/*
 * MTConfig 1 and LTConfig 2 match BoosterMT and BoosterLT in ApiSystemDesigns; the condensing-unit
 * system types run 0 to 3.
 */
namespace SelectLib
{
    internal enum ApiUnitSystemDesign
    {
        LTConfig = 0x00000002,
        MTConfig = 0x00000001,
    }

    internal enum ApiCondUnitSystemType
    {
        DEFAULT = 0,
        HLR = 1,
        LT_MODULE = 2,
        MT_CO2SCROLLS = 3
    }
}
