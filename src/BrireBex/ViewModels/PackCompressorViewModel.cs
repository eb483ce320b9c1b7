/*
 * Describes one compressor in a pack, giving its ratings, speed, type flags and refrigerant. It
 * also derives the total capacity, whether it is in the pack, and whether its condensing pressure
 * is below critical.
 */
namespace BrireBex.ViewModels
{
    class PackCompressorViewModel : ViewModelBase
    {
        #region Properties

        public int Index { get; set; }

        public string Name { get; set; }

        public double Capacity { get; set; }

        /// <summary>
        /// Per-unit capacity is multiplied by the count in the pack, so 10 × 3 gives 30. A count of
        /// 0 gives 0.
        /// </summary>
        public double TotalCapacity => Capacity * NumberInPack;

        public double PowerInput { get; set; }

        public double CondPressure { get; set; }

        public double SpeedHz { get; set; }

        public double SpeedRPM { get; set; }

        public int NumberInPack { get; set; }

        public int PolePairs { get; set; }

        public int RestrictionCode { get; set; }

        public bool IsEvi { get; set; }

        public bool IsTranscritical { get; set; }

        public bool IsDigital { get; set; }

        public bool IsVariableSpeed { get; set; }

        /// <summary>
        /// A compressor counts as in the pack only when NumberInPack is positive.
        /// </summary>
        public bool IsInPack => NumberInPack > 0;

        public bool IsOfficialModel { get; set; }

        public bool IsSynchronous { get; set; }

        public RefrigerantViewModel Refrigerant { get; set; }

        public string VoltageAndPhase { get; set; }

        public int PowerSupplyIndex { get; set; }

        #endregion

        public PackCompressorViewModel()
        {
            Name = string.Empty;
        }

        public bool IsUsingSubcriticalCondition
        {
            get
            {
                // This stays false without a refrigerant or when CondPressure is -1 or lower.
                // Otherwise it is true when the pressure is below critical. For example, with a
                // critical pressure of 73.8, a CondPressure of 50 gives true and 80 gives false.
                bool isSubcritical = false;

                if ((Refrigerant != null) && (CondPressure > -1))
                {
                    isSubcritical = CondPressure < Refrigerant.CritPress;
                }

                return isSubcritical;
            }
        }
    }
}
