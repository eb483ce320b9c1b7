using System;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The operating point of one calculation, in SI (°C, K, bar absolute). The use* flags say
    /// which of each pair of inputs drives the cycle; calculateCycle fills in the other one.
    /// A new object starts with the same defaults as the API's operating conditions.
    /// </summary>
    public class OpConditions
    {
        /// <summary>
        /// Share of the condensing pressure that the intermediate pressure of a vapour-injection
        /// compressor may reach. A plain ratio, so it holds in any absolute pressure unit.
        /// </summary>
        const double MaxIntermediatePressureRatio = 0.6;

        /// <summary>Triple-point pressure of CO2, bar: no evaporation below it.</summary>
        const double Co2TriplePointPressure = 5.18;

        public double EvaporatingTemperature { get; set; } = -10.0;

        public double EvaporatingPressure { get; set; }

        public bool useEvapTemp { get; set; } = true;

        public double CondensingTemperature { get; set; } = 45.0;

        /// <summary>For CO2 at or above the critical pressure, the gas cooler pressure.</summary>
        public double CondensingPressure { get; set; }

        public bool useCondTemp { get; set; } = true;

        public double SuctionGasReturnTemperature { get; set; } = 20.0;

        public double Superheat { get; set; }

        public bool useSGR { get; set; } = true;

        public double Subcooling { get; set; }

        public double LiquidTemperature { get; set; }

        /// <summary>Gas cooler outlet temperature of a transcritical CO2 cycle.</summary>
        public double CoolGasTemperature { get; set; } = 35.0;

        public bool useLiq { get; set; }

        public double ambient { get; set; } = 32.0;

        public GlideRefrigerantProtocol RefrigerantProtocol { get; set; } = GlideRefrigerantProtocol.DewPoint;

        public double SpeedHz { get; set; } = 50.0;

        public int percentLoaded { get; set; } = 100;

        public bool OptimizedPressureMode { get; set; }

        public double OptimizedP2 { get; set; }

        /// <summary>Discharge pressure: the condensing pressure plus the discharge line pressure drop dlpd.</summary>
        public double pressDis { get; set; }

        public double dlpd { get; set; }

        public MusselEviSetupOptions EviSetup { get; set; } = MusselEviSetupOptions.EconomizerHX;

        /// <summary>Superheat at the intermediate (injection) port.</summary>
        public double HXsh { get; set; }

        /// <summary>Intermediate dew temperature.</summary>
        public double TLO { get; set; }

        public double IntermAbsPressure { get; set; }

        public bool useIntermTemp { get; set; } = true;

        public bool IsFixSpeedRunning { get; set; } = true;

        public double RequiredCapacity { get; set; }

        public bool matchRequirement { get; set; }

        public double FlashTankAbsPressure { get; set; } = 38.0;

        public bool useBoosterCycle { get; set; }

        /// <summary>
        /// Applies a standard rating set, converting its SI values into units.
        /// </summary>
        public void SetToPreset(OpCondsPreset preset, MeasurementUnits units)
        {
            EvaporatingTemperature = UnitConversions.ConvertFromSI(preset.EvaporatingTemperature, Params.Temperature, units);
            useEvapTemp = true;

            if (preset.CondensingPressure > 0)
            {
                CondensingPressure = UnitConversions.ConvertFromSI(preset.CondensingPressure, Params.EvapPressure, units);
                CoolGasTemperature = UnitConversions.ConvertFromSI(preset.CoolGasTemperature, Params.Temperature, units);
                useCondTemp = false;
            }
            else
            {
                CondensingTemperature = UnitConversions.ConvertFromSI(preset.CondensingTemperature, Params.Temperature, units);
                useCondTemp = true;
            }

            SetSuction(preset.UseSGR, preset.SuctionGas, units);
            Subcooling = UnitConversions.ConvertFromSI(preset.Subcooling, Params.TempDiff, units);
            useLiq = false;
            ambient = UnitConversions.ConvertFromSI(preset.Ambient, Params.Temperature, units);
        }

        /// <summary>
        /// Takes the suction and subcooling of a standard compressor rating set; conditionSet is
        /// an OpCondPresetType code (1-3 EN 12900, 4-6 AHRI 540). Other codes change nothing.
        /// </summary>
        public void setARI(int conditionSet)
        {
            OpCondsPreset preset;
            switch (conditionSet)
            {
                case (int)OpCondPresetType.LowTemp:
                    preset = OpCondsPresetManager.EnLowTempPresets;
                    break;
                case (int)OpCondPresetType.MedTemp:
                    preset = OpCondsPresetManager.EnMedTempPresets;
                    break;
                case (int)OpCondPresetType.HighTemp:
                    preset = OpCondsPresetManager.EnHighTempPresets;
                    break;
                case (int)OpCondPresetType.AHRILowTemp:
                    preset = OpCondsPresetManager.AhriLowTempPresets;
                    break;
                case (int)OpCondPresetType.AHRIMedTemp:
                    preset = OpCondsPresetManager.AhriMedTempPresets;
                    break;
                case (int)OpCondPresetType.AHRIHighTemp:
                    preset = OpCondsPresetManager.AhriHighTempPresets;
                    break;
                default:
                    return;
            }

            SetSuction(preset.UseSGR, preset.SuctionGas, MeasurementUnits.SI);
            Subcooling = preset.Subcooling;
            useLiq = false;
        }

        /// <summary>
        /// The highest intermediate pressure a vapour-injection compressor may run at, in the unit
        /// of condensingPressure.
        /// </summary>
        public static double MaxAllowedIntermediatePressure(double condensingPressure)
        {
            return condensingPressure * MaxIntermediatePressureRatio;
        }

        /// <summary>
        /// An independent copy; every member is a value.
        /// </summary>
        public OpConditions Copy() => (OpConditions)MemberwiseClone();

        /// <summary>
        /// Completes the cycle from the driving inputs and checks it. Rated temperatures are dew
        /// temperatures, or mid-point temperatures for a glide refrigerant under
        /// GlideRefrigerantProtocol.MidPoint; superheat counts from the dew and subcooling from the
        /// bubble temperature. CO2 at or above its critical pressure runs as a gas-cooler cycle whose
        /// liquid leaves at CoolGasTemperature. Every check returns a code at or above
        /// HardOpCondStop.
        /// </summary>
        public ErrorCode calculateCycle(Refrigerant refrigerant)
        {
            bool midPoint = RefrigerantProtocol == GlideRefrigerantProtocol.MidPoint && refrigerant.glide != 'N';

            // Evaporating side.
            if (useEvapTemp)
            {
                if (EvaporatingTemperature >= refrigerant.CritTemp)
                    return ErrorCode.HighEvap;
                EvaporatingPressure = SaturationPressure(refrigerant, EvaporatingTemperature, midPoint);
            }
            else
            {
                if (EvaporatingPressure >= refrigerant.critPress)
                    return ErrorCode.HighEvap;
                if (EvaporatingPressure > 0)
                    EvaporatingTemperature = SaturationTemperature(refrigerant, EvaporatingPressure, midPoint);
            }

            if (!(EvaporatingPressure > 0) || (refrigerant.isCO2 && EvaporatingPressure < Co2TriplePointPressure))
                return ErrorCode.LowEvap;

            // Condensing side: subcritical condensing, or for CO2 a gas cooler above the critical
            // pressure.
            bool transcritical;
            if (useCondTemp)
            {
                if (CondensingTemperature >= refrigerant.CritTemp)
                    return ErrorCode.HighCond;
                CondensingPressure = SaturationPressure(refrigerant, CondensingTemperature, midPoint);
                transcritical = false;
            }
            else
            {
                transcritical = CondensingPressure >= refrigerant.critPress;
                if (transcritical && !refrigerant.isCO2)
                    return ErrorCode.HighCond;
                if (!transcritical && CondensingPressure > 0)
                    CondensingTemperature = SaturationTemperature(refrigerant, CondensingPressure, midPoint);
            }

            if (!(CondensingPressure > 0))
                return ErrorCode.LowCond;
            if (EvaporatingPressure >= CondensingPressure)
                return ErrorCode.LowPressureDiff;

            pressDis = CondensingPressure + dlpd;

            // Liquid leaving the condenser or gas cooler.
            if (transcritical)
            {
                LiquidTemperature = CoolGasTemperature;
                if (LiquidTemperature <= EvaporatingTemperature)
                    return ErrorCode.LowLiquidTemp;
            }
            else
            {
                double bubble = refrigerant.p1_t_B(CondensingPressure);
                if (useLiq)
                {
                    if (LiquidTemperature > bubble)
                        return ErrorCode.HighLiquidTemp;
                    if (LiquidTemperature <= EvaporatingTemperature)
                        return ErrorCode.LowLiquidTemp;
                    Subcooling = bubble - LiquidTemperature;
                }
                else
                {
                    if (Subcooling < 0)
                        return ErrorCode.LowLiquidTemp;
                    if (bubble - Subcooling <= EvaporatingTemperature)
                        return ErrorCode.HighSubcooling;
                    LiquidTemperature = bubble - Subcooling;
                }
            }

            // Suction gas: superheat over the dew temperature at the evaporating pressure.
            double dew = refrigerant.t_p_D(EvaporatingPressure);
            if (useSGR)
                Superheat = SuctionGasReturnTemperature - dew;
            else
                SuctionGasReturnTemperature = dew + Superheat;
            if (Superheat < 0)
                return ErrorCode.LowSuperheat;

            // Intermediate (injection) pressure, always at the dew point.
            if (useIntermTemp)
            {
                if (TLO >= refrigerant.CritTemp)
                    return ErrorCode.IntermediatePressSupCrit;
                IntermAbsPressure = refrigerant.p_t_D(TLO);
            }
            else if (IntermAbsPressure > 0)
            {
                if (IntermAbsPressure >= refrigerant.critPress)
                    return ErrorCode.IntermediatePressSupCrit;
                TLO = refrigerant.t_p_D(IntermAbsPressure);
            }

            // The flash tank of a booster cycle feeds the evaporators, so it must lie above them.
            if (useBoosterCycle && FlashTankAbsPressure <= EvaporatingPressure)
                return ErrorCode.FlashTankPressureOutOfRange;

            return ErrorCode.NoError;
        }

        void SetSuction(bool sgr, double value, MeasurementUnits units)
        {
            useSGR = sgr;
            if (sgr)
                SuctionGasReturnTemperature = UnitConversions.ConvertFromSI(value, Params.Temperature, units);
            else
                Superheat = UnitConversions.ConvertFromSI(value, Params.TempDiff, units);
        }

        /// <summary>
        /// Rated temperature at pressure p: the dew temperature, or the mean of dew and bubble.
        /// </summary>
        internal static double SaturationTemperature(Refrigerant refrigerant, double p, bool midPoint)
        {
            double dew = refrigerant.t_p_D(p);
            return midPoint ? (dew + refrigerant.p1_t_B(p)) / 2.0 : dew;
        }

        /// <summary>
        /// Pressure whose rated temperature is t. For the mid point the dew temperature is t plus
        /// half the glide, which changes slowly with pressure, so a few substitutions converge.
        /// </summary>
        static double SaturationPressure(Refrigerant refrigerant, double t, bool midPoint)
        {
            double p = refrigerant.p_t_D(t);
            if (!midPoint)
                return p;

            for (int i = 0; i < 50; i++)
            {
                double halfGlide = refrigerant.t_p_D(p) - SaturationTemperature(refrigerant, p, true);
                double next = refrigerant.p_t_D(t + halfGlide);
                if (Math.Abs(next - p) <= 1e-10 * p)
                    return next;
                p = next;
            }

            return p;
        }
    }
}
