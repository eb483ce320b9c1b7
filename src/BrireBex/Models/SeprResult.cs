using BrireBex.SelectObjects;

namespace BrireBex.Models
{
    /// <summary>
    /// The seasonal energy performance ratio of a condensing unit for one application, or its COP
    /// values where the unit rates by COP.
    /// </summary>
    public class SeprResult
    {
        public bool UsesCOP { get; set; }

        public double[] COP { get; set; } = new double[0];

        public double Sepr { get; set; }

        public ErrorCode Error { get; set; }
    }
}
