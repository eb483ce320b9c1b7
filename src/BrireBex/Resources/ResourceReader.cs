using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace BrireBex.Resources
{
    internal static class ResourceReader
    {
        /// <summary>
        /// The currency list embedded in the library (SelectLib/Resources/Currencies.resx), one
        /// currency a line as code;symbol;name, e.g. { "EUR", "€", "Euro" }.
        /// </summary>
        public static List<string[]> GetCurrencyData()
        {
            var resources = new ResourceManager("SelectLib.Resources.Currencies", typeof(ResourceReader).Assembly);
            return resources.GetString("Currencies", CultureInfo.InvariantCulture)
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(';'))
                .ToList();
        }
    }
}
