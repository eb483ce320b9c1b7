/*
 * Build variants run 1 to 7, plus TEST at 99; 0 has no name.
 */
namespace SelectConfiguration
{
    internal enum BuildVersion
    {
        CSO = 1,
        CUSTOMER = 2,
        INTERNAL = 3,
        OEM = 4,
        ONLINE = 5,
        ASIA_CUSTOMER = 6,
        MEA = 7,
        TEST = 99
    }
}
