/*
 * Lists the catalogue behind SelectApi and prints what it finds: refrigerants, power supplies and
 * the compressor and condensing-unit families. It then searches products over every combination of
 * these and makes the first compressor and the first condensing unit found the active ones. Next
 * it prints the compressor's technical data and its rating at conditions set on api.OpConds, then
 * the condensing unit's rating and SEPR. The catalogue Find loops pass index by ref and stop once
 * the call leaves it negative.
 */
using System;
using System.Collections.Generic;
using SelectLib;

namespace SelectApiExample
{
    /// <summary>
    /// Does what a COM client does: creates SelectApi, browses the catalogue, activates a product,
    /// sets conditions and reads the results.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            ISelectAPI select = new SelectApi();
            Console.WriteLine($"Data valid: {select.FileVersionIsValid}, data {select.DBVersionNumber}, structure {select.DataStructureVersionNumber}, library {select.LibraryVersionNumber}");
            IAPI api = select.Api;
            // Without an IAPI there is nothing to look up, so the program reports this and ends.
            if (api == null)
            {
                Console.WriteLine("The catalogue could not be used.");
                return;
            }

            var refrigerants = new List<int>();
            // index is a cursor that starts at 0 and is moved on by FindRefrigerant. The id, name
            // and glide flag are used only while index stays non-negative.
            int index = 0;
            while (true)
            {
                api.FindRefrigerant(ref index, out int id, out string name, out bool isGlide);
                if (index < 0) break;
                refrigerants.Add(id);
                Console.WriteLine($"Refrigerant {id}: {name}{(isGlide ? " (glide)" : "")}");
            }

            var powerSupplies = new List<int>();
            index = 0;
            while (true)
            {
                api.FindPowerSupply(ref index, out int id, out string name, out int frequency, out int phases, out double voltage);
                if (index < 0) break;
                powerSupplies.Add(id);
                Console.WriteLine($"Power supply {id}: {name}");
            }

            var families = new List<int>();
            // Families of both product types go into one list, and index is reset to 0 before each
            // type is scanned. The product search below tries each of these families with every
            // refrigerant and power supply.
            foreach (int productType in new[] { select.COMPRESSOR, select.CONDENSING_UNIT })
            {
                index = 0;
                while (true)
                {
                    api.FindFamily(productType, ref index, out int id, out string name);
                    if (index < 0) break;
                    families.Add(id);
                    Console.WriteLine($"Family {id}: {name}");
                }
            }

            string compressorName = null;
            string unitName = null;
            // Every refrigerant × power supply × family combination is searched. Only the first
            // compressor and the first condensing unit seen in this nesting order become active;
            // later matches are only printed. For example, with refrigerants [1, 2], a compressor
            // found under refrigerant 1 wins over any found under 2.
            foreach (int refrigerant in refrigerants)
            foreach (int powerSupply in powerSupplies)
            foreach (int family in families)
            {
                index = 0;
                while (true)
                {
                    api.FindProduct(ref index, refrigerant, powerSupply, family, out int productId, out int productType, out string name);
                    if (index < 0) break;
                    bool isCompressor = productType == select.COMPRESSOR;
                    Console.WriteLine($"{(isCompressor ? "Compressor" : "Condensing unit")} {productId}: {name}");
                    if (isCompressor && compressorName == null)
                    {
                        compressorName = name;
                        api.SetActiveCompressorByName(name, refrigerant, powerSupply, family);
                    }
                    if (!isCompressor && unitName == null)
                    {
                        unitName = name;
                        api.SetActiveCondensingUnitByName(name, refrigerant, powerSupply, family);
                    }
                }
            }

            ICompressor compressor = api.ActiveCompressor;
            Console.WriteLine($"Active compressor {compressor.Name}: EVI {compressor.IsEvi}, transcritical {compressor.IsTranscritical}, variable speed {compressor.IsVariableSpeed}, variable load {compressor.IsVariableLoad}, tandem {compressor.IsTandem}");
            // This loop ends on i == -1 exactly, not on any negative value. A name and value are
            // printed only for entries returned before that end marker.
            for (int i = 0; i != -1;)
            {
                compressor.FindTechnicalData(ref i, out _, out _, out string dataName, out string dataValue);
                if (i != -1)
                {
                    Console.WriteLine($"  {dataName}: {dataValue}");
                }
            }

            // All four conditions are set on api.OpConds before compressor.Data is read.
            api.OpConds.EvaporatingTemperature = -10.0;
            api.OpConds.CondensingTemperature = 45.0;
            api.OpConds.UseSGR = false;
            api.OpConds.SuctionSuperheat = 10.0;
            IModelData rating = compressor.Data;
            Console.WriteLine($"At -10/45 °C, superheat 10 K: capacity {rating.Capacity} kW, power {rating.Power} kW, current {rating.Current} A, mass flow {rating.MassFlow} g/s (error status {compressor.ErrorStatus})");

            ICondensingUnit unit = api.ActiveCondensingUnit;
            Console.WriteLine($"Active condensing unit {unit.Name} on {unit.CompressorName}: EVI {unit.IsEvi}, transcritical {unit.IsTranscritical}, variable speed {unit.IsVariableSpeed}, SEPR compliant {unit.IsSEPRCompliant}");
            // The unit uses the same api.OpConds. Ambient is added and the evaporating temperature
            // is set again, while condensing temperature, superheat and UseSGR keep the values set
            // for the compressor.
            api.OpConds.Ambient = 32.0;
            api.OpConds.EvaporatingTemperature = -10.0;
            IModelData unitRating = unit.Data;
            Console.WriteLine($"At ambient 32 °C, evaporating -10 °C: capacity {unitRating.Capacity} kW, power {unitRating.Power} kW, condensing {unitRating.CondensingTemperature} °C (error status {unit.ErrorStatus}), SEPR MT {unit.SEPR.MT}");
        }
    }
}
