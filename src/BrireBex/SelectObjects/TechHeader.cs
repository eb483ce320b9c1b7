namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A technical-data header from header25.DWM. The kind letter (either case) gives the type:
    /// E electrical, M mechanical, A accessory, O MOP option, T temperature range, B maximum bulb
    /// temperature, C controller, D tube diameter, P design pressure, R minimum required system.
    /// IdType says which compressor number the items are keyed by: 'C' nonUniqueId, 'M' elecInd,
    /// 'R' mechInd.
    /// </summary>
    public class TechHeader
    {
        public TechHeader(int index, char kind, char type)
        {
            Index = index;
            TechKind = kind;
            IdType = type;
        }

        public int Index { get; }

        public char TechKind { get; }

        public char IdType { get; }

        /// <summary>
        /// The kind letter in upper case followed by the index, e.g. "M2490".
        /// </summary>
        public string Name => $"{char.ToUpperInvariant(TechKind)}{Index}";

        public TechType Type
        {
            get
            {
                switch (char.ToUpperInvariant(TechKind))
                {
                    case 'E':
                        return TechType.ElectricalData;
                    case 'M':
                        return TechType.MechanicalData;
                    case 'A':
                        return TechType.Accessory;
                    case 'O':
                        return TechType.MOPOption;
                    case 'T':
                        return TechType.TemperatureRange;
                    case 'B':
                        return TechType.MaxBulbTemp;
                    case 'C':
                        return TechType.Controller;
                    case 'D':
                        return TechType.TubeDiameter;
                    case 'P':
                        return TechType.DesignPressure;
                    case 'R':
                        return TechType.MinRequiredSystem;
                    default:
                        return TechType.Unknown;
                }
            }
        }
    }
}
