using System;
using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A compressor from comp5.DWM; data, loaded66 and loaded33 are its crate5.DWM performance
    /// records at full load and at the two unloaded steps. Its kind comes from data.comp_typ and the
    /// data.comp_sub_typ flags.
    /// </summary>
    public class Compressor : BaseModel
    {
        public Compressor(string modelName, int nonUniqueId, int modelIndex, int elInd, int mechInd, int index, int draw2d, int draw3d, int drawPr, int id66or50, int id33, string introText, double minCond, double maxEvap, double matchDual, byte pressMode, string sparePartsKey, string fluid, byte mapsMCcC, byte notSuppFlMC)
        {
            this.modelName = modelName;
            this.nonUniqueId = nonUniqueId;
            bks_idx = modelIndex;
            elecInd = elInd;
            this.mechInd = mechInd;
            this.index = index;
            idDraw2d = draw2d;
            idDraw3d = draw3d;
            idDrawPr = drawPr;
            id_66or50 = id66or50;
            id_33 = id33;
            idIntroText = introText;
            this.minCond = minCond;
            this.maxEvap = maxEvap;
            this.matchDual = matchDual;
            this.pressMode = pressMode;
            SparePartsKey = sparePartsKey;
            DocumentationKey = fluid;
            this.mapsMCcC = mapsMCcC;
            this.notSuppFlMC = notSuppFlMC;
        }

        public int nonUniqueId { get; }

        /// <summary>
        /// Index of the full-load record in crate5.DWM.
        /// </summary>
        public int bks_idx { get; }

        public int elecInd { get; }

        public int id_66or50 { get; }

        public int id_33 { get; }

        public string idIntroText { get; }

        public double minCond { get; }

        public double maxEvap { get; }

        public double matchDual { get; }

        public byte pressMode { get; }

        public string SparePartsKey { get; }

        public string DocumentationKey { get; }

        public byte mapsMCcC { get; }

        public byte notSuppFlMC { get; }

        public int nominalVoltage { get; set; }

        public PerformanceData data { get; set; }

        public PerformanceData loaded66 { get; set; }

        public PerformanceData loaded33 { get; set; }

        /// <summary>
        /// The standard rating condition of the supply: AHRI for 60 Hz, EN 12900 otherwise.
        /// </summary>
        public int stdCond => (int)(powerSupply?.frequency == 60 ? StandardCondition.AHRI : StandardCondition.EN12900);

        public bool IsTandem => HasSubType(CompressorSubType.TANDEM);

        public override bool IsBoosterCycleCompatible => HasSubType(CompressorSubType.BOOSTER_CYCLE);

        /// <summary>
        /// A CO2 scroll for medium temperature.
        /// </summary>
        public override bool IsNewCoolMediumTemp => refrigerant?.isCO2 == true && data?.comp_typ == CompressorType.SCROLL && ApplicationRange == BaseUnitApplicationRange.MeduimTemperature;

        /// <summary>
        /// Motor speed in rpm at the supply frequency: 1450 at 50 Hz for open compressors, 3000 for
        /// synchronous motors, otherwise 2900 over the pole pairs.
        /// </summary>
        public double NominalSpeed
        {
            get
            {
                double at50Hz = isOpen() ? 1450.0 : (NativeMotorCode.isSync ? 3000.0 : 2900.0 / NativeMotorCode.polePairs);
                return at50Hz * (powerSupply?.frequency ?? 50) / 50.0;
            }
        }

        public bool isTL() => data?.comp_typ == CompressorType.TL;

        public bool isOpen() => data?.comp_typ == CompressorType.OPEN;

        public override bool isEVI() => data?.comp_typ == CompressorType.EVI;

        public override bool isDigital() => HasSubType(CompressorSubType.DIGITAL);

        public override bool isVariableSpeed() => HasSubType(CompressorSubType.VARIABLE_SPEED);

        public override bool isInverter() => HasSubType(CompressorSubType.BIG_STREAM_TL_VSS);

        /// <summary>
        /// Models flagged not supplied are unofficial.
        /// </summary>
        public bool isOfficialModel() => notSuppFlMC == 0;

        public override double getVNom() => nominalVoltage > 0 ? nominalVoltage : base.getVNom();

        /// <summary>
        /// The envelopes of the performance record for the load: a digital compressor takes the
        /// lowest of its load steps 100, 66 and 33 % that covers the load (loaded66 above 33 %,
        /// loaded33 up to 33 %) when it has that record; any other compressor has one set, whatever
        /// the argument (the legacy caller passes a speed in Hz for variable-speed compressors).
        /// </summary>
        public List<Envelope> EnvelopeList(int percentLoaded)
        {
            PerformanceData record = data;
            if (isDigital() && percentLoaded <= 66)
            {
                record = (percentLoaded <= 33 ? loaded33 : null) ?? loaded66 ?? data;
            }
            return record.envelopeList;
        }

        /// <summary>
        /// Displacement in m³/h from the full-load performance data.
        /// </summary>
        public double getSweptVolume() => data?.disp ?? 0.0;

        public ErrorCode calculate(OpConditions opConditions, ProductClass productClass, bool matchRequirement) => throw new NotImplementedException("issue 7");

        public double getValue(Params param) => throw new NotImplementedException("issue 7");

        public ErrorCode getSpeedRange(double evapTemp, double condTemp, double condPressure, double suctionGasReturn, double superheat, out double lower, out double upper) => throw new NotImplementedException("issue 7");

        private bool HasSubType(CompressorSubType subType) => data != null && (data.comp_sub_typ & subType) != 0;
    }
}
