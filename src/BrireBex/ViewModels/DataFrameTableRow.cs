/*
 * Holds one row of a performance table: seven optional operating-condition values plus a list of
 * optional performance figures, one per column.
 */
using System.Collections.Generic;

namespace BrireBex.ViewModels
{
    class DataFrameTableRow
    {
        public double? EvapTemp { get; set; }
        public double? CondTemp { get; set; }
        public double? Ambient { get; set; }
        public double? SubCooling { get; set; }
        public double? SuctionGasReturn { get; set; }
        public double? DischPress { get; set; }
        public double? CoolGasTemp { get; set; }

        public List<double?> PerformanceData { get; set; }

        public DataFrameTableRow()
        {
            // The list starts empty rather than null, so rows can be filled by appending values in
            // column order.
            this.PerformanceData = new List<double?>();
        }
    }
}
