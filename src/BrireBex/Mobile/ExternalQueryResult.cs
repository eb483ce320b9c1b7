/*
 * Success is 0, and each of the values 1 to 7 names one rejected input of an external query.
 */
namespace BrireBex.Mobile
{
    internal enum ExternalQueryResult
    {
        Success = 0,
        InvalidProject = 1,
        InvalidCompressor = 2,
        InvalidPowerFrequency = 3,
        InvalidCondensing = 4,
        InvalidEvaporating = 5,
        InvalidSuction = 6,
        InvalidSubcoolingOrLiqTemp = 7,
    }
}
