/*
 * Holds a speed range's minimum, maximum and unit for COM callers. Every getter raises Accessed
 * before returning its value, while the internal setters raise nothing. Instances come only from
 * NewSpeedRangeData and start at zero.
 */
using SelectLib.Code.Abstract;
using System;
using System.Runtime.InteropServices;

namespace SelectLib.Code
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    internal class SpeedRangeData : ISpeedRangeData
    {
        double _min;
        double _max;
        int _unit;

        /// <summary>
        /// Raised on reads only, with this instance as sender and EventArgs.Empty.
        /// </summary>
        internal event EventHandler Accessed;

        public double Min { get { SpeedRangeDataAccessed(); return _min; } internal set { this._min = value; } }
        public double Max { get { SpeedRangeDataAccessed(); return _max; } internal set { this._max = value; } }
        public int Unit { get { SpeedRangeDataAccessed(); return _unit; } internal set { this._unit = value; } }

        private SpeedRangeData()
        {
            this._min = 0.0;
            this._max = 0.0;
            this._unit = 0;
        }

        internal static SpeedRangeData NewSpeedRangeData()
        {
            return new SpeedRangeData();
        }

        private void SpeedRangeDataAccessed()
        {
            this.Accessed?.Invoke(this, EventArgs.Empty);
        }
    }
}
