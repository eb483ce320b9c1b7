using System;
using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Least-squares fit of the 10-term polynomial [1, te, tc, te², te·tc, tc², te³, te²·tc,
    /// te·tc², tc³] to a rating table.
    /// </summary>
    internal static class PolynomialFit
    {
        /// <summary>
        /// The table's valid cells as (te, tc, value) points, in units.
        /// </summary>
        public static List<double[]> GetDataPointsForParam(Params param, TableObject table, MeasurementUnits units)
        {
            throw new NotImplementedException("issue 8");
        }

        public static bool Fit(int terms, ref List<double[]> dataPoints, out double[] coefficients)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
