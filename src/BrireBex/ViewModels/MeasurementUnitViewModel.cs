/*
 * Pairs a display name with a measurement unit system.
 */
using BrireBex.SelectObjects;

namespace BrireBex.ViewModels
{
    class MeasurementUnitViewModel : ViewModelBase
    {
        public string DisplayName { get; set; }

        public MeasurementUnits Units { get; set; }
    }
}
