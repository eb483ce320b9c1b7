/*
 * Defines vapour-injection setups numbered 0 to 2 by position, energy-index kinds, and system
 * designs that each take one bit from 1 to 0x80, with NotApplicable as 0.
 */
namespace SelectLib
{
    internal enum ApiVapourInjSetup
    {
        EconomizerHX,
        FlashTank,
        SystemLess
    }

    internal enum ApiUnitEnergyIndexes
    {
        NotApplicable = 0,
        COP = 1,
        SEPR = 2
    }

    internal enum ApiSystemDesigns
    {
        NotApplicable = 0,
        BoosterMT = 0x00000001,
        BoosterLT = 0x00000002,
        BoosterParallel = 0x00000004,
        FlashTankMT = 0x00000008,
        FlashTankLT = 0x00000010,
        /// <summary>
        /// Written with nine hex digits but still 0x20, the bit after FlashTankLT.
        /// </summary>
        EconomizerMT = 0x000000020,
        EconomizerLT = 0x00000040,
        EconomizerParallel = 0x00000080
    }
}
