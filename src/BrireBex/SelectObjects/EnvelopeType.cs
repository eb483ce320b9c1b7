namespace BrireBex.SelectObjects
{
    /// <summary>
    /// An envelope type from envtype5.DWM. x1 is the suction return gas temperature in °C the
    /// envelope holds for; when it is 0, x2 is the superheat in K instead.
    /// </summary>
    public class EnvelopeType
    {
        public EnvelopeType(string name, int code, int type, bool hasMTD, double x1, double x2)
        {
            this.name = name;
            index = code;
            control = type;
            this.hasMTD = hasMTD;
            SGR = x1 != 0.0;
            gastemp = SGR ? x1 : x2;
        }

        public string name { get; }

        public int index { get; }

        /// <summary>
        /// The envelope kind, e.g. 7 maximum superheat, 5 and 21 maximum power, 17 working limit.
        /// </summary>
        public int control { get; }

        public bool hasMTD { get; }

        /// <summary>
        /// True when gastemp is a suction return gas temperature, false when it is a superheat.
        /// </summary>
        public bool SGR { get; }

        public double gastemp { get; }
    }
}
