using System;
using System.Collections.Generic;
using System.Linq;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A catalogue product: a compressor, a condensing unit or a component. The lists start empty,
    /// never null, because the reader adds to them.
    /// </summary>
    public abstract class BaseModel
    {
        public string modelName { get; protected set; }

        public int index { get; protected set; }

        public Refrigerant refrigerant { get; set; }

        public PowerSupply powerSupply { get; set; }

        public Family family { get; set; }

        public bool isHlr { get; set; }

        /// <summary>
        /// The catalogue's application range number (a BaseUnitApplicationRange value).
        /// </summary>
        public int appRange { get; set; }

        public int mechInd { get; protected set; }

        public int systemDesignCode { get; set; }

        public int idDraw2d { get; protected set; }

        public int idDraw3d { get; protected set; }

        public int idDrawPr { get; set; }

        public DrawingData Drawing2d { get; set; }

        public DrawingData Drawing3d { get; set; }

        public DrawingData PhotoRealismDrawing { get; set; }

        public List<MotorCode> MotorCodes { get; } = new List<MotorCode>();

        /// <summary>
        /// The motor code the ratings refer to: the first one the record lists.
        /// </summary>
        public MotorCode NativeMotorCode => MotorCodes.FirstOrDefault();

        public List<TechItem> ElectricalData { get; } = new List<TechItem>();

        public List<TechItem> MechanicalData { get; } = new List<TechItem>();

        public List<TechItem> AccessoriesIncluded { get; } = new List<TechItem>();

        public List<TechItem> AccessoriesOptional { get; } = new List<TechItem>();

        public List<BoMItem> BoMItems { get; } = new List<BoMItem>();

        public double RequiredHzSpeed { get; set; }

        public int requiredLoading { get; set; }

        /// <summary>
        /// An appRange that names no BaseUnitApplicationRange member reads as Unknown.
        /// </summary>
        public BaseUnitApplicationRange ApplicationRange => Enum.IsDefined(typeof(BaseUnitApplicationRange), appRange) ? (BaseUnitApplicationRange)appRange : BaseUnitApplicationRange.Unknown;

        public virtual bool IsNewCoolMediumTemp => false;

        public virtual bool IsBoosterCycleCompatible => false;

        public virtual bool isEVI() => false;

        public virtual bool isDigital() => false;

        public virtual bool isVariableSpeed() => false;

        public virtual bool isInverter() => false;

        /// <summary>
        /// Nominal voltage in V.
        /// </summary>
        public virtual double getVNom() => powerSupply?.nominalVoltage ?? 0.0;

        /// <summary>
        /// Low-temperature filters keep LT, LT+MT and LT booster ranges; medium-temperature filters keep
        /// MT, LT+MT and AC+MT; high-temperature filters keep AC and AC+MT. An Unknown range passes only
        /// AllModels.
        /// </summary>
        public bool ApplicationRangeIsInFilterSet(ModelFilterOptions filter)
        {
            var range = ApplicationRange;
            bool low = range == BaseUnitApplicationRange.LowTemperature || range == BaseUnitApplicationRange.BothLowAndMediumTemperature || range == BaseUnitApplicationRange.LowTempBooster;
            bool medium = range == BaseUnitApplicationRange.MeduimTemperature || range == BaseUnitApplicationRange.BothLowAndMediumTemperature || range == BaseUnitApplicationRange.BothAirConAndMediumTemperature;
            bool high = range == BaseUnitApplicationRange.AirConditioning || range == BaseUnitApplicationRange.BothAirConAndMediumTemperature;
            switch (filter)
            {
                case ModelFilterOptions.AllModels:
                    return true;
                case ModelFilterOptions.LowTempModels:
                    return low;
                case ModelFilterOptions.MediumTempModels:
                    return medium;
                case ModelFilterOptions.LowAndMediumTempModels:
                    return low || medium;
                case ModelFilterOptions.HighTempModels:
                    return high;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The optimum high-side pressure for the gas-cooler outlet temperature of the conditions;
        /// a product that does not optimise keeps the conditions' condensing pressure.
        /// </summary>
        public virtual double GetOptimizedPressure(OpConditions opConditions) => opConditions.CondensingPressure;

        /// <summary>
        /// The results of the last rating, in SI.
        /// </summary>
        protected readonly Dictionary<Params, double> values = new Dictionary<Params, double>();

        /// <summary>
        /// A result of the last rating in SI; 0 where the rating did not produce it.
        /// </summary>
        public double getValue(Params param) => values.TryGetValue(param, out double value) ? value : 0.0;

        /// <summary>
        /// The powers of two that add up to value, lowest first; for example 9 gives [1, 8].
        /// </summary>
        public static int[] getSumTermsOfPowerOf2(int value)
        {
            var terms = new List<int>();
            for (int bit = 1; bit > 0 && bit <= value; bit <<= 1)
            {
                if ((value & bit) != 0)
                {
                    terms.Add(bit);
                }
            }
            return terms.ToArray();
        }

        public override string ToString() => modelName;
    }
}
