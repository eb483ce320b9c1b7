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
        /// The table's valid cells (error below FirstFatalError) as (te, tc, value) points, in
        /// units. tc is the column value: a condensing temperature or a discharge pressure.
        /// </summary>
        public static List<double[]> GetDataPointsForParam(Params param, TableObject table, MeasurementUnits units)
        {
            var points = new List<double[]>();
            foreach (TableRow row in table.theRows)
            {
                for (int col = 0; col < table.columnValues.Count; col++)
                {
                    if (row.ErrorNumber(col) < ErrorCode.FirstFatalError)
                    {
                        points.Add(new[]
                        {
                            UnitConversions.ConvertFromSI(row.rowValue, Params.Temperature, units),
                            UnitConversions.ConvertFromSI(table.columnValues[col], table.columnParam, units),
                            UnitConversions.ConvertFromSI(row.GetData(col, param), param, units)
                        });
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// Fits the first terms (1 to 10) of the polynomial by Gram-Schmidt orthogonalisation of the
        /// term columns. False, with zero coefficients, when there are fewer points than terms or
        /// the terms are linearly dependent over the points.
        /// </summary>
        public static bool Fit(int terms, ref List<double[]> dataPoints, out double[] coefficients)
        {
            coefficients = new double[Math.Max(terms, 0)];
            int n = dataPoints.Count;
            if (terms < 1 || terms > 10 || n < terms)
            {
                return false;
            }

            var q = new double[terms][];
            var r = new double[terms, terms];
            var qb = new double[terms];
            var b = new double[n];
            for (int i = 0; i < n; i++)
            {
                b[i] = dataPoints[i][2];
            }

            for (int j = 0; j < terms; j++)
            {
                q[j] = new double[n];
                for (int i = 0; i < n; i++)
                {
                    q[j][i] = Term(j, dataPoints[i][0], dataPoints[i][1]);
                }
                double norm = Math.Sqrt(Dot(q[j], q[j]));
                for (int k = 0; k < j; k++)
                {
                    r[k, j] = Dot(q[k], q[j]);
                    Subtract(q[j], r[k, j], q[k]);
                }
                r[j, j] = Math.Sqrt(Dot(q[j], q[j]));
                if (!(r[j, j] > 1e-9 * norm))
                {
                    return false;
                }
                for (int i = 0; i < n; i++)
                {
                    q[j][i] /= r[j, j];
                }
                qb[j] = Dot(q[j], b);
                Subtract(b, qb[j], q[j]);
            }

            var c = new double[terms];
            for (int j = terms - 1; j >= 0; j--)
            {
                double sum = qb[j];
                for (int k = j + 1; k < terms; k++)
                {
                    sum -= r[j, k] * c[k];
                }
                c[j] = sum / r[j, j];
            }
            coefficients = c;
            return true;
        }

        /// <summary>
        /// The polynomial with coefficients c at x and y.
        /// </summary>
        internal static double Evaluate(double[] c, double x, double y)
        {
            double sum = 0.0;
            for (int j = 0; j < c.Length; j++)
            {
                sum += c[j] * Term(j, x, y);
            }
            return sum;
        }

        private static double Term(int term, double x, double y)
        {
            switch (term)
            {
                case 0: return 1.0;
                case 1: return x;
                case 2: return y;
                case 3: return x * x;
                case 4: return x * y;
                case 5: return y * y;
                case 6: return x * x * x;
                case 7: return x * x * y;
                case 8: return x * y * y;
                default: return y * y * y;
            }
        }

        private static double Dot(double[] a, double[] b)
        {
            double sum = 0.0;
            for (int i = 0; i < a.Length; i++)
            {
                sum += a[i] * b[i];
            }
            return sum;
        }

        /// <summary>a -= factor · b</summary>
        private static void Subtract(double[] a, double factor, double[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] -= factor * b[i];
            }
        }
    }
}
