using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A rating table: rows of evaporating temperature, columns of condensing temperature (or
    /// ambient for condensing units). Headers are in the units the grid was given in; cells are in
    /// SI and read through units.
    /// </summary>
    public class TableObject
    {
        public MeasurementUnits units { get; set; }

        public List<double> columnHeads { get; } = new List<double>();

        /// <summary>
        /// The column headers in SI, as the ratings used them.
        /// </summary>
        public List<double> columnValues { get; } = new List<double>();

        /// <summary>
        /// How the column headers convert: Temperature, or EvapPressure for discharge pressures.
        /// </summary>
        internal Params columnParam { get; set; } = Params.Temperature;

        public List<TableRow> theRows { get; } = new List<TableRow>();
    }
}
