namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The condenser fan of a unit; minEvap is the unit's minimum evaporating temperature field.
    /// </summary>
    public class Fan
    {
        public Fan(double minEvap)
        {
            this.minEvap = minEvap;
        }

        public double minEvap { get; }
    }
}
