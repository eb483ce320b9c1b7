namespace BrireBex.SelectObjects
{
    /// <summary>
    /// One outline point: evaporating and condensing temperature in °C (pressures in bar for
    /// pressure envelopes). A control above 0 is the speed the point belongs to.
    /// </summary>
    public class EnvPoint
    {
        public EnvPoint(double evap, double cond, bool smooth, char kind, int sequence, int control)
        {
            this.evap = evap;
            this.cond = cond;
            this.smooth = smooth;
            this.kind = kind;
            this.sequence = sequence;
            this.control = control;
        }

        public double evap { get; }

        public double cond { get; }

        public bool smooth { get; }

        public char kind { get; }

        public int sequence { get; }

        public int control { get; }
    }
}
