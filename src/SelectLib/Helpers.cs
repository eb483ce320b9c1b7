/*
 * Stateless support routines for the API layer, each working only on its arguments. They fit
 * polynomial coefficients for a table parameter, and build custom-table headers from the first row
 * and column of a two-dimensional array, or check an array against existing headers. They also map
 * product type, CO2 flag and preset number to an operating-condition preset, as used by
 * ApiOpConditions.SetToPreset. Finally, they spread a compressor's system design code into a fixed
 * eight-slot array that NoSystemDesignApplicable can test.
 */
using System;
using System.Linq;

using BrireBex;
using BrireBex.Models;
using BrireBex.SelectObjects;

namespace SelectLib
{
    static class Helpers
    {
        /// <summary>
        /// Fits a 10-term polynomial to the table's data points for tableParam. If the fit fails,
        /// all coefficients are zero. Only min(coeffs.Length, coefficients.Length) entries are written:
        /// surplus coefficients are dropped, and surplus array entries keep their old values.
        /// </summary>
        internal static void SetPolynomialCoeffs(Params tableParam, TableObject table, MeasurementUnits units, ref double[] coefficients)
        {
            // Fit takes the points by reference, so it may alter this local list; the list is not
            // read again afterwards.
            var dataPts = BrireBex.SelectObjects.PolynomialFit.GetDataPointsForParam(tableParam, table, units);
            double[] coeffs;
            // On failure a fresh zeroed 10-entry array replaces whatever Fit left in coeffs, so
            // the copy below writes zeros.
            if (!BrireBex.SelectObjects.PolynomialFit.Fit(10, ref dataPts, out coeffs))
            {
                coeffs = new double[10];
            }

            // Writes go into the caller's existing array; the reference itself is never replaced.
            // For example, a 6-entry array receives coeffs[0] to coeffs[5], and a 12-entry one
            // receives 10 values with entries 10 and 11 untouched.
            for (int i = 0; i < coeffs.Length; i++)
            {
                if (i < coefficients.Length)
                {
                    coefficients[i] = coeffs[i];
                }
            }

        }

        /// <summary>
        /// Cell [0,0] is ignored. Cells [i,0] for i of 1 or more become column headers, and [0,j]
        /// become row headers. Interior cells are not read, so only the header grid is produced.
        /// For example, a 3x4 array gives 2 column headers and 3 row headers.
        /// </summary>
        internal static CustomTableModel GetCustomTable(double[,] tableArray, MeasurementUnits units)
        {
            CustomTableModel customTableModel = new CustomTableModel();
            customTableModel.Units = units;

            if ((tableArray.GetLength(0) > 1) && (tableArray.GetLength(1) > 1))
            {
                for (int i = 1; i < tableArray.GetLength(0); i++)
                {
                    var header = tableArray[i, 0];
                    customTableModel.ColumnHeaders.Add(header);
                }

                for (int i = 1; i < tableArray.GetLength(1); i++)
                {
                    var header = tableArray[0, i];
                    customTableModel.RowHeaders.Add(header);
                }

                customTableModel.IsCustom = true;
                return customTableModel;
            }

            // Reached when either dimension is 1 or less, meaning there are no headers on one
            // axis.
            return null;            
        }


        internal static bool ArrayMatchesCustomTableHeaders(CustomTableModel table, double[,] tableArray)
        {
            // A missing table never matches, so callers can pass the result of a failed
            // GetCustomTable directly.
            if (table == null)
                return false;

            // Counts use the same layout as GetCustomTable: the dimension minus the header cell.
            var columns = tableArray.GetLength(0) - 1;
            var rows = tableArray.GetLength(1) - 1;

            // The window is inclusive. A header of 10.0 accepts array values from 9.999 to 10.001,
            // while 10.002 fails.
            double tolerance = 0.001;

            if ((columns != table.ColumnHeaders.Count) || (rows != table.RowHeaders.Count))
            {
                return false;
            }

            if ((tableArray.GetLength(0) > 1) && (tableArray.GetLength(1) > 1))
            {
                // column headers
                for (int i = 1; i < tableArray.GetLength(0); i++)
                {
                    if (tableArray[i, 0] < (table.ColumnHeaders[i - 1] - tolerance) || (tableArray[i, 0] > (table.ColumnHeaders[i - 1] + tolerance)))
                    {
                        return false;
                    }
                }

                for (int i = 1; i < tableArray.GetLength(1); i++)
                {
                    if (tableArray[0, i] < (table.RowHeaders[i - 1] - tolerance) || (tableArray[0, i] > (table.RowHeaders[i - 1] + tolerance)))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // A 1x1 array checked against a table with no headers passes the count test (0
                // equals 0) but is rejected here, so an array with no interior cells never
                // matches.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Selects first by product type, then by CO2 flag, then by preset number. Any other
        /// product type or preset number falls through to null.
        /// </summary>
        internal static OpCondsPreset GetOpCondPreset(int productType, int preset, bool isCO2, bool isNewCoolLT)
        {
            //Compressors
            if (productType == (int)SelectionType.Compressor)
            {
                //Co2 Presets
                if (isCO2)
                {
                    switch (preset)
                    {
                        case (int)OpCondPresetType.LowTemp:
                            return OpCondsPresetManager.R744LowTempPresets;
                        case (int)OpCondPresetType.MedTemp:
                            return OpCondsPresetManager.R744MedTempPresets;
                        case (int)OpCondPresetType.HighTemp:
                            return OpCondsPresetManager.R744HighTempPresets;
                        case (int)OpCondPresetType.AHRILowTemp:
                            return OpCondsPresetManager.AhriR744LowTempPresets;
                        case (int)OpCondPresetType.AHRIMedTemp:
                            return OpCondsPresetManager.AhriR744MedTempPresets;
                        case (int)OpCondPresetType.AHRIHighTemp:
                            return OpCondsPresetManager.AhriR744HighTempPresets;
                    }
                }
                else //Other Presets
                {
                    switch (preset)
                    {
                        case (int)OpCondPresetType.LowTemp:
                            return OpCondsPresetManager.EnLowTempPresets;
                        case (int)OpCondPresetType.MedTemp:
                            return OpCondsPresetManager.EnMedTempPresets;
                        case (int)OpCondPresetType.HighTemp:
                            return OpCondsPresetManager.EnHighTempPresets;
                        case (int)OpCondPresetType.AHRILowTemp:
                            return OpCondsPresetManager.AhriLowTempPresets;
                        case (int)OpCondPresetType.AHRIMedTemp:
                            return OpCondsPresetManager.AhriMedTempPresets;
                        case (int)OpCondPresetType.AHRIHighTemp:
                            return OpCondsPresetManager.AhriHighTempPresets;
                    }
                }
            }

            //Condensing Units
            if (productType == (int)SelectionType.CondensingUnit)
            {

                //Co2 Presets
                if (isCO2)
                {
                    switch (preset)
                    {
                        case (int)OpCondPresetType.LowTemp:
                            // isNewCoolLT only changes the result for CO2 condensing units, and
                            // only for the low-temperature and AHRI low-temperature presets.
                            return (isNewCoolLT) ? OpCondsPresetManager.R744CuNewCoolLowTempPresets : OpCondsPresetManager.R744CuLowTempPresets;
                        case (int)OpCondPresetType.MedTemp:
                            return OpCondsPresetManager.R744CuMedTempPresets;
                        case (int)OpCondPresetType.HighTemp:
                            return OpCondsPresetManager.R744CuHighTempPresets;
                        case (int)OpCondPresetType.AHRILowTemp:
                            return (isNewCoolLT) ? OpCondsPresetManager.AhriR744CuNewCoolLowTempPresets : OpCondsPresetManager.AhriR744CuLowTempPresets;
                        case (int)OpCondPresetType.AHRIMedTemp:
                            return OpCondsPresetManager.AhriR744CuMedTempPresets;
                        case (int)OpCondPresetType.AHRIHighTemp:
                            return OpCondsPresetManager.AhriR744CuHighTempPresets;
                    }
                }
                else //Other Presets
                {
                    switch (preset)
                    {
                        case (int)OpCondPresetType.LowTemp:
                            return OpCondsPresetManager.CuLowTempPresets;
                        case (int)OpCondPresetType.MedTemp:
                            return OpCondsPresetManager.CuMedTempPresets;
                        case (int)OpCondPresetType.HighTemp:
                            return OpCondsPresetManager.CuHighTempPresets;
                        case (int)OpCondPresetType.AHRILowTemp:
                            return OpCondsPresetManager.AhriCuLowTempPresets;
                        case (int)OpCondPresetType.AHRIMedTemp:
                            return OpCondsPresetManager.AhriCuMedTempPresets;
                        case (int)OpCondPresetType.AHRIHighTemp:
                            return OpCondsPresetManager.AhriCuHighTempPresets;
                    }
                }
                        
            }



            // Reached when productType is neither compressor nor condensing unit, or when preset
            // is none of the six handled values.
            return null;
        }

        //Generates an array based on the compressors valid system designs. Maximums # of system designs is 8
        //array[x] = systemDesigncode;
        internal static int[] GetCompatibleSystemDesigns(BrireBex.SelectObjects.BaseModel compressor)
        {

            // Slots 0 to 7. A positive term t goes to the slot at log2(t) truncated, so terms from
            // 1 to 128 fit. For example, terms 1, 4 and 8 give [1,0,4,8,0,0,0,0].
            int[] systemDesigns = new int[8];

            int[] splitSystemDesigns = BrireBex.SelectObjects.BaseModel.getSumTermsOfPowerOf2(compressor.systemDesignCode);
            var slot = 0;

            for (var i = 0; i < splitSystemDesigns.Length; ++i)
            {
                if (splitSystemDesigns[i] > 0)
                {
                    // The cast truncates, so a term that is not a power of two, such as 6 (log2
                    // about 2.58), lands in slot 2.
                    slot = (int)(Math.Log(splitSystemDesigns[i], 2));
                }
                else
                    slot = 0;
                
                // A later term that lands in the same slot overwrites the earlier one, and a
                // non-positive term writes its own value into slot 0.
                systemDesigns[slot] = splitSystemDesigns[i];
                
            }

            return systemDesigns;
        }

        /// <summary>
        /// Returns true when every entry is 0, including for an empty array; the first non-zero
        /// entry returns false.
        /// </summary>
        internal static bool NoSystemDesignApplicable(int[] systemDesigns)
        {
            for(var i = 0; i < systemDesigns.Length; ++i)
            {
                if (systemDesigns[i] != 0)
                    return false;
            }

            return true;
        }
    }
}
