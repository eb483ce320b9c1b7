namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A motor code from motcod5.DWM: the code, its nominal voltage text (value), the supply
    /// description (frame), the start and direct-on-line connections, the power factor, the number
    /// of poles and whether the motor is synchronous.
    /// </summary>
    public class MotorCode
    {
        public MotorCode(int index, string code, string value, string frame, string instMCode, string instSize, double powFat, int noPoles, bool sync)
        {
            this.index = index;
            name = code;
            this.value = value;
            description = frame;
            connect = instMCode;
            online = instSize;
            this.powFat = powFat;
            this.noPoles = noPoles;
            isSync = sync;
        }

        public int index { get; }

        public string name { get; }

        public string value { get; }

        public string description { get; }

        public string connect { get; }

        public string online { get; }

        public double powFat { get; }

        public int noPoles { get; }

        public int polePairs => noPoles / 2;

        public bool isSync { get; }

        /// <summary>
        /// Current relative to the model's native motor code.
        /// </summary>
        public double currentFactor(MotorCode nativeMotorCode) => throw new System.NotImplementedException("issue 11");

        public override string ToString() => name;
    }
}
