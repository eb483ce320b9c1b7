using System;
using System.Globalization;
using System.Linq;

namespace RefBase
{
    /// <summary>
    /// Conversions for data stored by older versions.
    /// </summary>
    internal static class LegacyConversions
    {
        /// <summary>
        /// The two-letter ISO region code of the region whose English name this is (case ignored),
        /// from .NET's region data, e.g. "Germany" gives "DE"; null when no region has that name.
        /// </summary>
        public static string GetTwoLetterISOCountryCodeFromEnglishName(string englishName)
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => new RegionInfo(culture.Name))
                .FirstOrDefault(region => string.Equals(region.EnglishName, englishName, StringComparison.OrdinalIgnoreCase))
                ?.TwoLetterISORegionName;
        }
    }
}
