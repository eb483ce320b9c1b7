/*
 * Groups a fan controller's maximum relative speed, switch-point temperature and speed table
 * behind read-only properties set by the constructor.
 */
namespace BrireBex.SelectObjects
{
    public class FanControllerSettings
    {
        public FanControllerSettings(double maxRelativeSpeed, double switchPointTemperature, ControllerSettingsTable table)
        {
            MaxRelativeSpeed = maxRelativeSpeed;
            SwitchPointTemperature = switchPointTemperature;
            // The table is held by reference, not copied.
            Table = table;
        }

        public double MaxRelativeSpeed { get; }

        public double SwitchPointTemperature { get; }

        public ControllerSettingsTable Table { get; }
    }
}
