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
        public Compressor(string modelName, int nonUniqueId, int modelIndex, int elInd, int mechInd, int index, int draw2d, int draw3d, int drawPr, int id66or50, int id33, string introText, double minCond, double maxEvap, double matchDual, byte pressMode, string sparePartsKey, string documentationKey, byte mapsMCcC, byte notSuppFlMC)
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
            DocumentationKey = documentationKey;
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
        public int stdCond => (int)(powerSupply?.frequency == (int)PowerFrequency.sixtyHz ? StandardCondition.AHRI : StandardCondition.EN12900);

        public bool IsTandem => HasSubType(CompressorSubType.TANDEM);

        public override bool IsBoosterCycleCompatible => HasSubType(CompressorSubType.BOOSTER_CYCLE);

        /// <summary>
        /// A CO2 scroll for medium temperature.
        /// </summary>
        public override bool IsNewCoolMediumTemp => refrigerant?.isCO2 == true && data?.comp_typ == CompressorType.SCROLL && ApplicationRange == BaseUnitApplicationRange.MeduimTemperature;

        /// <summary>
        /// Motor speed in rpm at the supply frequency: 1450 at 50 Hz for open compressors, 3000 for
        /// synchronous motors, otherwise 2900 over the pole pairs (at least one).
        /// </summary>
        public double NominalSpeed
        {
            get
            {
                double at50Hz = isOpen() ? 1450.0 : (NativeMotorCode?.isSync == true ? 3000.0 : 2900.0 / Math.Max(NativeMotorCode?.polePairs ?? 1, 1));
                return at50Hz * (powerSupply?.frequency ?? (int)PowerFrequency.fiftyHz) / (int)PowerFrequency.fiftyHz;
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
        /// loaded33 above 0 up to 33 %) when it has that record, full load for 0 or less (the legacy
        /// -1); any other compressor has one set, whatever the argument (the legacy caller passes a
        /// speed in Hz for variable-speed compressors).
        /// </summary>
        public List<Envelope> EnvelopeList(int percentLoaded)
        {
            PerformanceData record = data;
            if (isDigital() && percentLoaded > 0 && percentLoaded <= 66)
            {
                record = (percentLoaded <= 33 ? loaded33 : null) ?? loaded66 ?? data;
            }
            return record.envelopeList;
        }

        /// <summary>
        /// Displacement in m³/h from the full-load performance data.
        /// </summary>
        public double getSweptVolume() => data?.disp ?? 0.0;

        /// <summary>
        /// Rates the compressor in SI at the cycle calculateCycle filled in. The polynomials hold for
        /// the data's rating conditions: dew temperatures (tempType bit 1: mid points), gasTemp a
        /// superheat in K (tempType bit 2: a return gas temperature in °C) and subcooling in K. Mass
        /// flow follows the suction gas density, capacity also the enthalpy difference. With
        /// matchRequirement a variable-speed or digital compressor runs at the speed or load that
        /// gives RequiredCapacity. Codes below 10 are warnings; values are set in either case.
        /// </summary>
        public ErrorCode calculate(OpConditions opConditions, ProductClass productClass, bool matchRequirement)
        {
            return Calculate(opConditions, matchRequirement ? opConditions.RequiredCapacity : double.NaN);
        }

        /// <summary>
        /// The speeds (Hz, or rpm when the speed data is in rpm) whose envelope outline holds the
        /// point; the condensing pressure counts instead of the temperature for transcritical models.
        /// </summary>
        public ErrorCode getSpeedRange(double evapTemp, double condTemp, double condPressure, double suctionGasReturn, double superheat, out double lower, out double upper)
        {
            lower = upper = 0.0;
            var envelope = ChooseEnvelope(data, false) as VariableEnvelope;
            if (envelope == null)
            {
                return ErrorCode.NoEnvelope;
            }
            double y = isTL() ? condPressure : condTemp;
            Func<double, bool> inside = s => SpeedOutline(envelope, s)?.contains(evapTemp, y) == true;
            double min = envelope.minSpeed;
            double step = (envelope.maxSpeed - min) / 100.0;
            double first = double.NaN;
            double last = double.NaN;
            for (int i = 0; i <= 100; i++)
            {
                if (inside(min + i * step))
                {
                    first = double.IsNaN(first) ? min + i * step : first;
                    last = min + i * step;
                }
            }
            if (double.IsNaN(first))
            {
                return ErrorCode.NoApplication;
            }
            lower = first > min ? Edge(inside, first - step, first) : first;
            upper = last < envelope.maxSpeed ? Edge(inside, last + step, last) : last;
            return ErrorCode.NoError;
        }

        /// <summary>
        /// The discharge pressure of highest capacity over power inside the envelope at the
        /// evaporating temperature, the capacity taken with the gas leaving the gas cooler at
        /// CoolGasTemperature; below the critical temperature a pressure that keeps it at least 1 K
        /// subcooled. Without such a pressure the conditions' pressure stays.
        /// </summary>
        public override double GetOptimizedPressure(OpConditions opConditions)
        {
            Refrigerant r = refrigerant;
            double t = opConditions.CoolGasTemperature;
            double pe = opConditions.EvaporatingPressure;
            double te = RatedTemp(pe);
            double hSuction = r.h_V(opConditions.SuctionGasReturnTemperature, pe);
            double hRated = r.h_V(RatedSuctionTemp(pe), pe);
            double low = t + 1.0 < r.CritTemp ? r.p_t_B(t + 1.0) : r.critPress;
            Envelope envelope = ChooseEnvelope(data, opConditions.useSGR);
            double best = opConditions.CondensingPressure;
            double bestCop = 0.0;
            for (double p = low; p <= data.maxpd; p += 0.05)
            {
                double y = isTL() ? p : RatedTemp(p);
                double cop = PolynomialFit.Evaluate(data.coeffCap, te, y) * (hSuction - Outlet(t, p)) / (hRated - Outlet(RatedLiquidTemp(p), p)) / PolynomialFit.Evaluate(data.coeffPel, te, y);
                if (envelope?.contains(te, y) == true && cop > bestCop)
                {
                    best = p;
                    bestCop = cop;
                }
            }
            return best;
        }

        /// <summary>
        /// CO2 ratings hold for gas leaving the gas cooler on p = 3 + 2.5·t (bar, °C), or for liquid
        /// at the rating subcooling where that is colder.
        /// </summary>
        private const double Co2RatingOffset = 3.0;
        private const double Co2RatingSlope = 2.5;

        /// <summary>
        /// EVI data: the economizer liquid leaves 5 K above the intermediate dew temperature; the
        /// injected vapour has the conditions' intermediate superheat (HXsh).
        /// </summary>
        private const double EconomizerApproach = 5.0;


        private bool UsesRpm => data.CapControlData?.CapControlKind == CapControlMethod.method1;

        private ErrorCode Calculate(OpConditions op, double required)
        {
            if (refrigerant == null || data == null)
            {
                return ErrorCode.NoData;
            }
            if (this is TandemCompressor tandem && tandem.CapControlledComp != null && tandem.FixSpeedComp != null)
            {
                Compressor fix = tandem.FixSpeedComp;
                Compressor member = tandem.CapControlledComp;
                ErrorCode fixCode = op.IsFixSpeedRunning ? fix.Calculate(op, double.NaN) : ErrorCode.NoError;
                double fixCapacity = op.IsFixSpeedRunning ? fix.getValue(Params.Capacity) : 0.0;
                ErrorCode code = member.Calculate(op, required - fixCapacity);
                RequiredHzSpeed = member.RequiredHzSpeed;
                values.Clear();
                foreach (var pair in member.values)
                {
                    double other = op.IsFixSpeedRunning ? fix.getValue(pair.Key) : 0.0;
                    values[pair.Key] = pair.Key == Params.DischargeTemp ? Math.Max(pair.Value, other) : pair.Value + other;
                }
                return (ErrorCode)Math.Max((int)code, (int)fixCode);
            }
            if (!double.IsNaN(required) && (isVariableSpeed() || isDigital()))
            {
                return Match(op, required);
            }
            if (isVariableSpeed())
            {
                return Rate(op, op.SpeedHz > 0 ? op.SpeedHz * SpeedUnitsPerHz() : data.speed);
            }
            return Rate(op, isDigital() ? op.percentLoaded : 100.0);
        }

        /// <summary>
        /// Finds the speed or load whose capacity is required, by bisection between the lowest and
        /// highest one the data has.
        /// </summary>
        private ErrorCode Match(OpConditions op, double required)
        {
            double[] table = data.CapControlData?.Data;
            double low = isVariableSpeed() ? (table != null ? table[0] : data.speed) : (loaded33 != null ? 33.0 : loaded66 != null ? 66.0 : 100.0);
            double high = isVariableSpeed() ? (table != null ? table[table.Length / 5 - 1] : data.speed) : 100.0;
            ErrorCode code = Rate(op, high);
            if (getValue(Params.Capacity) < required)
            {
                return code == ErrorCode.NoError ? ErrorCode.MaximumSpeedLimitReached : code;
            }
            code = Rate(op, low);
            if (getValue(Params.Capacity) > required)
            {
                return code >= ErrorCode.HardOpCondStop ? code : isVariableSpeed() ? ErrorCode.LowSpeed : ErrorCode.LowLoading;
            }
            for (int i = 0; i < 40; i++)
            {
                double mid = (low + high) / 2.0;
                Rate(op, mid);
                if (getValue(Params.Capacity) < required)
                {
                    low = mid;
                }
                else
                {
                    high = mid;
                }
            }
            if (isDigital())
            {
                requiredLoading = (int)Math.Round((low + high) / 2.0);
            }
            return Rate(op, (low + high) / 2.0);
        }

        /// <summary>
        /// Rates at a speed in the speed data's unit (variable speed) or a load in % (digital).
        /// </summary>
        private ErrorCode Rate(OpConditions op, double control)
        {
            values.Clear();
            Refrigerant r = refrigerant;
            double pe = op.EvaporatingPressure;
            double pc = op.CondensingPressure;
            double te = RatedTemp(pe);
            double y = isTL() ? pc : RatedTemp(pc);
            var steps = LoadSteps(control);
            if (steps.Count == 0)
            {
                return ErrorCode.LowLoading;
            }
            double[] k = new double[4];
            foreach (var step in steps)
            {
                k[0] += step.Item2 * PolynomialFit.Evaluate(step.Item1.coeffCap, te, y);
                k[1] += step.Item2 * PolynomialFit.Evaluate(step.Item1.coeffPel, te, y);
                k[2] += step.Item2 * PolynomialFit.Evaluate(step.Item1.coeffI, te, y);
                k[3] += step.Item2 * PolynomialFit.Evaluate(step.Item1.coeffMf, te, y);
            }
            ErrorCode code = ErrorCode.NoError;
            double displacement = data.disp;
            double[] table = data.CapControlData?.Data;
            if (isVariableSpeed())
            {
                int n = table != null ? table.Length / 5 : 0;
                if (n > 0 && control < table[0])
                    code = ErrorCode.LowSpeed;
                if (n > 0 && control > table[n - 1])
                    code = ErrorCode.HighSpeed;
                for (int j = 0; j < 4; j++)
                {
                    k[j] *= n > 0 ? Interpolate(table, n, n * (j + 1), control) : control / data.speed;
                }
                displacement *= control / data.speed;
                RequiredHzSpeed = control / SpeedUnitsPerHz();
            }

            // Suction gas and liquid, as rated and as asked for.
            double tSuction = op.SuctionGasReturnTemperature;
            double tRated = RatedSuctionTemp(pe);
            double density = r.v_V(tRated, pe) / r.v_V(tSuction, pe);
            double hSuction = r.h_V(tSuction, pe);
            double tLiquid = op.LiquidTemperature;
            double tLiquidRated = RatedLiquidTemp(pc);
            double mf = k[3] * density;
            double injection = 0.0;
            double hInjection = 0.0;
            if (isEVI())
            {
                double tsi = PolynomialFit.Evaluate(data.coeffK_VE2, te, y);
                double pInt = r.p_t_D(tsi);
                double tOut = Math.Min(tLiquid, op.EviSetup == MusselEviSetupOptions.FlashTank ? r.p1_t_B(pInt) : tsi + EconomizerApproach);
                injection = PolynomialFit.Evaluate(data.coeffK_IE, te, y);
                hInjection = r.h_V(tsi + op.HXsh, pInt);
                values[Params.SubcoolerCapacity] = mf / 1000.0 * (r.h_L(tLiquid) - r.h_L(tOut));
                values[Params.InjectionMassFlow] = injection;
                values[Params.TsiDew] = tsi;
                values[Params.IntermediatePressure] = pInt;
                values[Params.LiquidTemp] = tOut;
                tLiquidRated = Math.Min(tLiquidRated, tsi + EconomizerApproach);
                tLiquid = tOut;
            }
            double hLiquid = Outlet(tLiquid, pc);
            if (op.useBoosterCycle)
            {
                // The flash tank feeds its saturated liquid to the evaporator; the gas flashed off
                // the condenser outlet is injected.
                double pFlash = op.FlashTankAbsPressure;
                double hFlashLiquid = r.h_L(r.p1_t_B(pFlash));
                hInjection = r.h_V(r.t_p_D(pFlash), pFlash);
                double quality = Math.Max(0.0, (hLiquid - hFlashLiquid) / (hInjection - hFlashLiquid));
                injection = mf * quality / (1.0 - quality);
                values[Params.InjectionMassFlow] = injection;
                hLiquid = Math.Min(hLiquid, hFlashLiquid);
            }
            double capacity = k[0] * density * (hSuction - hLiquid) / (r.h_V(tRated, pe) - Outlet(tLiquidRated, pc));
            double power = k[1];
            double total = mf + injection;
            double hDischarge = (mf * hSuction + injection * hInjection + 1000.0 * power) / total;
            double tDischarge = r.t_hp(hDischarge, pc);
            if (IsNewCoolMediumTemp)
            {
                // Liquid injected at the liquid temperature holds the discharge at its limit.
                double hLimit = r.h_V(data.maxDisTemp, pc);
                values[Params.LiquidInjectionMassFlow] = Math.Max(0.0, total * (hDischarge - hLimit) / (hLimit - Outlet(op.LiquidTemperature, pc)));
                tDischarge = Math.Min(tDischarge, data.maxDisTemp);
            }
            values[Params.Capacity] = capacity;
            values[Params.Power] = power;
            values[Params.Current] = k[2];
            values[Params.MassFlow] = mf;
            values[Params.HeatRejection] = capacity + power;
            values[Params.HeatingCapacity] = total / 1000.0 * (hDischarge - Outlet(op.LiquidTemperature, pc));
            values[Params.Displacement] = displacement;
            values[Params.DischargeTemp] = tDischarge;
            if (code != ErrorCode.NoError)
            {
                return code;
            }

            // The checks the data carries.
            foreach (var step in steps)
            {
                Envelope envelope = SpeedOutline(ChooseEnvelope(step.Item1, op.useSGR), control);
                if (envelope == null)
                {
                    return ErrorCode.NoEnvelope;
                }
                if (!envelope.contains(te, y))
                {
                    return ErrorCode.NoApplication;
                }
            }
            if (pe < data.minps)
                return ErrorCode.LowEvap;
            if (data.maxpd > 0 && pc > data.maxpd)
                return ErrorCode.HighCond;
            if (pc < data.minpd)
                return ErrorCode.LowDischargePressure;
            if (pc - pe < data.minpdiff)
                return ErrorCode.LowPressureDiff;
            if (data.maxpr > 0 && pc / pe > data.maxpr)
                return ErrorCode.NoApplication;
            if (op.Superheat < data.MinimumSuperheat)
                return ErrorCode.LowSuperheat;
            if (data.maxpower > 0 && power > data.maxpower)
                return ErrorCode.HighPower;
            if (data.maxDisTemp > 0 && tDischarge > data.maxDisTemp)
                return ErrorCode.HighDischargeTemp;
            if (op.Superheat < data.MinimumSuperheatRiskZone)
                return ErrorCode.LowSuperheatRiskZone;
            return isEVI() && op.EviSetup == MusselEviSetupOptions.SystemLess ? ErrorCode.SystemLessSetup : ErrorCode.NoError;
        }

        /// <summary>
        /// The records for a load in % with their weights: a digital compressor interpolates
        /// between its steps 100 % (data), 66 % (loaded66) and 33 % (loaded33); a load outside
        /// 0-100 (the legacy -1) is full load. None below the lowest step.
        /// </summary>
        private List<(PerformanceData, double)> LoadSteps(double load)
        {
            var steps = new List<(double, PerformanceData)> { (100.0, data) };
            if (isDigital())
            {
                if (loaded66 != null)
                    steps.Add((66.0, loaded66));
                if (loaded33 != null)
                    steps.Add((33.0, loaded33));
            }
            else
            {
                load = 100.0;
            }
            load = load <= 0 || load > 100 ? 100.0 : load;
            for (int i = 0; i < steps.Count; i++)
            {
                double at = steps[i].Item1;
                PerformanceData record = steps[i].Item2;
                if (load == at)
                {
                    return new List<(PerformanceData, double)> { (record, 1.0) };
                }
                if (i + 1 < steps.Count && load > steps[i + 1].Item1)
                {
                    double f = (load - steps[i + 1].Item1) / (at - steps[i + 1].Item1);
                    return new List<(PerformanceData, double)> { (record, f), (steps[i + 1].Item2, 1.0 - f) };
                }
            }
            return new List<(PerformanceData, double)>();
        }

        /// <summary>
        /// The valid envelope of the record for return gas (sgr) or superheat, else its first valid one.
        /// </summary>
        private static Envelope ChooseEnvelope(PerformanceData record, bool sgr)
        {
            Envelope found = null;
            foreach (Envelope envelope in record.envelopeList)
            {
                if (!Envelope.isInvalid(envelope) && (found == null || (envelope.header.SGR == sgr && found.header.SGR != sgr)))
                {
                    found = envelope;
                }
            }
            return found;
        }

        /// <summary>
        /// The envelope's outline at a speed in the speed data's units; null outside its speeds.
        /// </summary>
        private Envelope SpeedOutline(Envelope envelope, double speed) => envelope?.getSpeedEnvelope(speed / SpeedUnitsPerHz());

        /// <summary>
        /// The boundary between a speed outside and one inside, by bisection.
        /// </summary>
        private static double Edge(Func<double, bool> inside, double outside, double within)
        {
            for (int i = 0; i < 40; i++)
            {
                double mid = (outside + within) / 2.0;
                if (inside(mid))
                    within = mid;
                else
                    outside = mid;
            }
            return within;
        }

        /// <summary>
        /// The factor at speed x from the speed data: n speeds, then the factors from offset on,
        /// linear between the speeds and beyond the end ones.
        /// </summary>
        private static double Interpolate(double[] table, int n, int offset, double x)
        {
            int i = 0;
            while (i < n - 2 && x > table[i + 1])
                i++;
            if (n == 1)
                return table[offset];
            return table[offset + i] + (table[offset + i + 1] - table[offset + i]) * (x - table[i]) / (table[i + 1] - table[i]);
        }

        private double SpeedUnitsPerHz() => UsesRpm ? NominalSpeed / powerSupply.frequency : 1.0;

        /// <summary>
        /// The temperature at pressure p that the data rates on: dew, or the mid point.
        /// </summary>
        private double RatedTemp(double p) => OpConditions.SaturationTemperature(refrigerant, p, (data.tempType & 1) != 0);

        private double RatedSuctionTemp(double pe) => (data.tempType & 2) != 0 ? data.gasTemp : refrigerant.t_p_D(pe) + data.gasTemp;

        private double RatedLiquidTemp(double pc)
        {
            double gasCooler = (pc - Co2RatingOffset) / Co2RatingSlope;
            if (pc >= refrigerant.critPress)
                return gasCooler;
            if (!isTL())
                return refrigerant.p1_t_B(pc) - data.subcooling;
            return Math.Min(refrigerant.p1_t_B(pc) - data.subcooling, gasCooler);
        }

        /// <summary>
        /// Enthalpy of the refrigerant leaving the condenser at t: liquid, or gas above the critical pressure.
        /// </summary>
        private double Outlet(double t, double p) => p >= refrigerant.critPress ? refrigerant.h_V(t, p) : refrigerant.h_L(t);

        private bool HasSubType(CompressorSubType subType) => data != null && (data.comp_sub_typ & subType) != 0;
    }
}
