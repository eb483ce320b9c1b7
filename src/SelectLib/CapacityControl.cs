/*
 * Modes are numbered 0 to 2 by position, and FixedCapacity is the default.
 */
namespace SelectLib
{
    internal enum CapacityControl
    {
        FixedCapacity,
        VariableSpeed,
        VariableLoad
    }
}
