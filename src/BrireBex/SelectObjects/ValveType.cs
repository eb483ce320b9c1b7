/*
 * Valve kinds are numbered by position, so Unknown is 0, the default.
 */
namespace BrireBex.SelectObjects
{
    internal enum ValveType
    {
        Unknown,
        Thermal,
        Electronic,
        Solenoid
    }
}
