/*
 * Included is 0, the default, and Optional is 1, by position.
 */
namespace SelectLib
{
    internal enum AccessoryCategory
    {
        Included,
        Optional,
    }
}
