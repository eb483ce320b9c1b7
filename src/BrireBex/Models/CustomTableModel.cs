using System.Collections.Generic;
using BrireBex.SelectObjects;

namespace BrireBex.Models
{
    /// <summary>
    /// A caller's table grid: row headers (evaporating temperatures) and column headers, in Units.
    /// </summary>
    public class CustomTableModel
    {
        public MeasurementUnits Units { get; set; }

        public List<double> ColumnHeaders { get; } = new List<double>();

        public List<double> RowHeaders { get; } = new List<double>();

        public bool IsCustom { get; set; }
    }
}
