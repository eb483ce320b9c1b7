using System;
using BrireBex.Models;
using BrireBex.SelectObjects;

namespace BrireBex
{
    /// <summary>
    /// Rates a product over a grid of evaporating and condensing temperatures (or ambients for
    /// condensing units).
    /// </summary>
    internal class TableManager
    {
        public TableObject SelectTableData(BaseModel model, ProductGroup productGroup, OpConditions opConditions, MeasurementUnits units, CustomTableModel customTable = null, bool assumeAirCooled = false)
        {
            throw new NotImplementedException("issue 8");
        }

        public TableObject SelectTableData(BaseModel model, ProductGroup productGroup, OpConditions opConditions, MeasurementUnits units, bool assumeAirCooled)
        {
            return SelectTableData(model, productGroup, opConditions, units, null, assumeAirCooled);
        }
    }
}
