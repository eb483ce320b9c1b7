namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A location's monthly temperatures with the day and night hours of each month.
    /// </summary>
    public class DayNightRecord
    {
        public string Name { get; set; }

        public int Tag { get; set; }

        public double[] Temperatures { get; set; }

        public int[] Days { get; set; }

        public int[] Nights { get; set; }
    }
}
