namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A speed-controlled gas-cooler fan. The power coefficients run from the third-degree term
    /// down to the constant.
    /// </summary>
    public class ControlledFan : Fan
    {
        public ControlledFan(int maxSpeed, double[] powerCoefficients, double minEvap, FanControllerSettings controllerSettings)
            : base(minEvap)
        {
            this.maxSpeed = maxSpeed;
            this.powerCoefficients = powerCoefficients;
            this.controllerSettings = controllerSettings;
        }

        public int maxSpeed { get; }

        public double[] powerCoefficients { get; }

        public FanControllerSettings controllerSettings { get; }
    }
}
