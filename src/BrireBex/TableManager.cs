using System;
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>Default grid step: K for temperatures, bar for discharge pressures.</summary>
        const double TemperatureStep = 5.0;
        const double PressureStep = 10.0;

        /// <summary>Default ambient columns of a condensing-unit table, °C.</summary>
        const double MinAmbient = 10.0;
        const double MaxAmbient = 45.0;

        /// <summary>
        /// Rows are evaporating temperatures, columns condensing temperatures (discharge pressures
        /// for a compressor whose envelopes are in pressure, ambients for a condensing unit). A
        /// custom table gives the headers in its Units; without one the grid covers the
        /// compressor's envelopes. Each cell is a rating at a copy of opConditions.
        /// </summary>
        public TableObject SelectTableData(BaseModel model, ProductGroup productGroup, OpConditions opConditions, MeasurementUnits units, CustomTableModel customTable = null, bool assumeAirCooled = false)
        {
            bool isUnit = productGroup == ProductGroup.CondensingUnits;
            Compressor compressor = isUnit ? ((CondensingUnit)model).comp : (Compressor)model;
            List<EnvPoint> points = compressor.data.envelopeList.SelectMany(Points).ToList();
            bool byPressure = !isUnit && compressor.data.envelopeList.Any(e => e.isPressure);

            var table = new TableObject { units = units, columnParam = byPressure ? Params.EvapPressure : Params.Temperature };
            MeasurementUnits headerUnits = customTable?.Units ?? units;
            List<double> rows;
            List<double> columns;
            if (customTable != null)
            {
                rows = customTable.RowHeaders.Select(h => UnitConversions.ConvertToSI(h, Params.Temperature, headerUnits)).ToList();
                columns = customTable.ColumnHeaders.Select(h => UnitConversions.ConvertToSI(h, table.columnParam, headerUnits)).ToList();
            }
            else
            {
                rows = Grid(points.Min(p => p.evap), points.Max(p => p.evap), TemperatureStep);
                columns = isUnit ? Grid(MinAmbient, MaxAmbient, TemperatureStep)
                    : Grid(points.Min(p => p.cond), points.Max(p => p.cond), byPressure ? PressureStep : TemperatureStep);
                if (byPressure)
                {
                    // Ratings differ in kind across the critical pressure (bubble-point liquid below,
                    // gas-cooler outlet gas above), so only the operating point's side is rated.
                    Refrigerant r = compressor.refrigerant;
                    bool transcritical = opConditions.useCondTemp ? opConditions.CondensingTemperature >= r.CritTemp : opConditions.CondensingPressure >= r.critPress;
                    columns = columns.Where(c => c >= r.critPress == transcritical).ToList();
                }
            }

            foreach (double column in columns)
            {
                table.columnValues.Add(column);
                table.columnHeads.Add(UnitConversions.ConvertFromSI(column, table.columnParam, headerUnits));
            }

            foreach (double evap in rows)
            {
                var row = new TableRow(UnitConversions.ConvertFromSI(evap, Params.Temperature, headerUnits), evap);
                foreach (double column in columns)
                {
                    OpConditions op = opConditions.Copy();
                    op.EvaporatingTemperature = evap;
                    op.useEvapTemp = true;
                    if (isUnit)
                    {
                        op.ambient = column;
                    }
                    else if (byPressure)
                    {
                        op.CondensingPressure = column;
                        op.useCondTemp = false;
                    }
                    else
                    {
                        op.CondensingTemperature = column;
                        op.useCondTemp = true;
                    }
                    // A unit's column is its ambient, which a unit without condenser data (HLR)
                    // condenses above only when assumed air-cooled.
                    RateCell(model, isUnit, op, assumeAirCooled || isUnit, row);
                }
                table.theRows.Add(row);
            }

            return table;
        }

        public TableObject SelectTableData(BaseModel model, ProductGroup productGroup, OpConditions opConditions, MeasurementUnits units, bool assumeAirCooled)
        {
            return SelectTableData(model, productGroup, opConditions, units, null, assumeAirCooled);
        }

        private static void RateCell(BaseModel model, bool isUnit, OpConditions op, bool assumeAirCooled, TableRow row)
        {
            var values = new Dictionary<Params, double>();
            ErrorCode ec = Rate(model, op, assumeAirCooled);
            if (ec < ErrorCode.FirstFatalError)
            {
                foreach (Params p in new[] { Params.Capacity, Params.Power, Params.Current, Params.MassFlow, Params.HeatRejection })
                {
                    values[p] = model.getValue(p);
                }
                values[Params.CondTemp] = isUnit ? model.getValue(Params.CondTemp) : op.CondensingTemperature;
            }
            row.AddCell(ec, values);
        }

        /// <summary>
        /// Rates a compressor, or a condensing unit, at the conditions. A condensing unit finds its
        /// own condensing side and completes the cycle itself.
        /// </summary>
        internal static ErrorCode Rate(BaseModel model, OpConditions op, bool assumeAirCooled)
        {
            if (model is CondensingUnit unit)
            {
                return unit.calculate(op, ProductClass.CondUnit, false, assumeAirCooled);
            }
            ErrorCode ec = op.calculateCycle(model.refrigerant);
            return ec < ErrorCode.HardOpCondStop ? ((Compressor)model).calculate(op, ProductClass.Compressor, false) : ec;
        }

        /// <summary>
        /// Multiples of step from at or below min to at or above max.
        /// </summary>
        private static List<double> Grid(double min, double max, double step)
        {
            var grid = new List<double>();
            for (double i = Math.Floor(min / step); i <= Math.Ceiling(max / step); i++)
            {
                grid.Add(i * step);
            }
            return grid;
        }

        private static IEnumerable<EnvPoint> Points(Envelope envelope)
        {
            return envelope is VariableEnvelope variable ? variable.SpeedEnvelopes.Values.SelectMany(Points) : envelope.envMin.Concat(envelope.envMax);
        }
    }
}
