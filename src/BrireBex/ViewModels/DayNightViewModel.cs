/*
 * Describes a location's temperature intervals and works out chart bounds from them: total hours,
 * a lower temperature limit and an upper temperature limit.
 */
using BrireBex.SelectObjects;
using System.Collections.Generic;
using System.Linq;

namespace BrireBex.ViewModels
{
    class DayNightViewModel : ViewModelBase
    {
        #region Properties
        public string LocationName { get; set; }
        public bool IsBins { get; set; }

        public List<TemperatureIntervalViewModel> TemperatureIntervals { get; set; }

        public int MaxHours
        {
            get
            {
                // Adds up NumberOfHours over all intervals, so an empty list gives 0.
                return TemperatureIntervals.Sum(interval => interval.NumberOfHours);
            }
        }

        public double MinTemp
        {
            get
            {
                // Uses the first interval only when it is at or below zero: a first value of -5
                // gives -5, a first value of 3 gives 0.
                if (TemperatureIntervals.Count > 0 && TemperatureIntervals[0].TemperatureInterval <= 0)
                    return TemperatureIntervals[0].TemperatureInterval;

                return 0;
            }
        }

        public double MaxTemp
        {
            get
            {
                // Takes the last interval and adds 20 for headroom, so a last value of 25 gives
                // 45. An empty list falls back to 40.
                if (TemperatureIntervals.Count > 0)
                    return TemperatureIntervals[TemperatureIntervals.Count - 1].TemperatureInterval + 20;

                return 40;
            }
        }
        #endregion

        public DayNightViewModel()
        {
            this.TemperatureIntervals = new List<TemperatureIntervalViewModel>();
        }
    }
}
