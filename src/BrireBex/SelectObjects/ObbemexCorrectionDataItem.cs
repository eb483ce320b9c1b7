namespace BrireBex.SelectObjects
{
    /// <summary>
    /// One alcokorr5.DWM row: 31 correction factors for a refrigerant, category and liquid
    /// temperature.
    /// </summary>
    public class ObbemexCorrectionDataItem
    {
        public int Index { get; set; }

        public int RefrigerantCode { get; set; }

        public char Category { get; set; }

        public double LiqTemp { get; set; }

        public double MinEvap { get; set; }

        public double[] Data { get; set; }
    }
}
