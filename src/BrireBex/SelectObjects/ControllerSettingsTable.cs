namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Relative fan speeds over a grid: FanSpeeds[a][c] is the speed at Ambients[a] and
    /// CompressorSpeeds[c]. The parameterless table is empty.
    /// </summary>
    public class ControllerSettingsTable
    {
        public ControllerSettingsTable()
            : this(new double[0], new double[0], new double[0][])
        {
        }

        public ControllerSettingsTable(double[] ambients, double[] compressorSpeeds, double[][] fanSpeedsPerAmbient)
        {
            Ambients = ambients;
            CompressorSpeeds = compressorSpeeds;
            FanSpeeds = fanSpeedsPerAmbient;
        }

        public double[] Ambients { get; }

        public double[] CompressorSpeeds { get; }

        public double[][] FanSpeeds { get; }
    }
}
