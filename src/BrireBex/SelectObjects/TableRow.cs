using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// One row of a TableObject: the row header and, per column, the rating's error code and
    /// values in SI.
    /// </summary>
    public class TableRow
    {
        private readonly List<ErrorCode> _errors = new List<ErrorCode>();
        private readonly List<Dictionary<Params, double>> _values = new List<Dictionary<Params, double>>();

        internal TableRow(double rowHead, double rowValue)
        {
            this.rowHead = rowHead;
            this.rowValue = rowValue;
        }

        public double rowHead { get; }

        /// <summary>
        /// The evaporating temperature in SI.
        /// </summary>
        internal double rowValue { get; }

        internal void AddCell(ErrorCode error, Dictionary<Params, double> values)
        {
            _errors.Add(error);
            _values.Add(values);
        }

        public ErrorCode ErrorNumber(int column)
        {
            return _errors[column];
        }

        /// <summary>
        /// Params.ErrorCode gives the cell's error number; a value the rating did not produce is 0.
        /// </summary>
        public double GetData(int column, Params param)
        {
            if (param == Params.ErrorCode)
            {
                return (double)_errors[column];
            }
            return _values[column].TryGetValue(param, out double value) ? value : 0.0;
        }
    }
}
