using System;
using System.Collections.Generic;
using BrireBex.Models;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A condensing unit from cond5.DWM, or an HLR unit (negative index) mirroring an HLR
    /// compressor. Refrigerant, power supply and the kind flags are those of its compressor.
    /// </summary>
    public class CondensingUnit : BaseModel
    {
        internal CondensingUnit(string name, int index, Compressor comp, double maxCond, Fan fan, int idUra, int idDraw2d, int idDraw3d, int idDrawPr, string introText, int usedInIde, double gasCoolerPressure, int idDwRange, string stdCond, int sysDesignCode, char unsInVol, CuType cuType, string spareParts, int oilType)
        {
            modelName = name;
            this.index = index;
            this.comp = comp;
            this.maxCond = maxCond;
            this.fan = fan;
            this.idUra = idUra;
            this.idDraw2d = idDraw2d;
            this.idDraw3d = idDraw3d;
            this.idDrawPr = idDrawPr;
            this.introText = introText;
            this.usedInIde = usedInIde;
            this.gasCoolerPressure = gasCoolerPressure;
            mechInd = idDwRange;
            this.stdCond = stdCond;
            systemDesignCode = sysDesignCode;
            this.unsInVol = unsInVol;
            CUType = cuType;
            this.spareParts = spareParts;
            this.oilType = oilType;
            refrigerant = comp.refrigerant;
            powerSupply = comp.powerSupply;
            isHlr = index < 0;
        }

        public Compressor comp { get; }

        public double maxCond { get; }

        public Fan fan { get; }

        public int idUra { get; }

        public string introText { get; }

        public int usedInIde { get; }

        /// <summary>
        /// Gas-cooler pressure in bar absolute (the reader adds 1.01 to a positive gauge value).
        /// </summary>
        public double gasCoolerPressure { get; }

        public string stdCond { get; }

        public char unsInVol { get; }

        internal CuType CUType { get; }

        public string spareParts { get; }

        public int oilType { get; }

        public Co2UnitData Co2Data { get; set; }

        public SystemCharge SystemCharge { get; set; }

        public int uperf_id { get; set; }

        /// <summary>
        /// The unit's own performance record (crate5.DWM index uperf_id), if any.
        /// </summary>
        public PerformanceData u_data { get; set; }

        /// <summary>
        /// Above 0 when the unit's performance record declares a SEPR status.
        /// </summary>
        public int SeprStatus => u_data?.status ?? 0;

        public List<TechItem> TubeDiameterData { get; } = new List<TechItem>();

        public List<TechItem> DesignPressureData { get; } = new List<TechItem>();

        public List<TechItem> MinRequiredSystemData { get; } = new List<TechItem>();

        public override bool IsNewCoolMediumTemp => comp.IsNewCoolMediumTemp;

        public override bool IsBoosterCycleCompatible => comp.IsBoosterCycleCompatible;

        public Compressor getComp() => comp;

        public override bool isEVI() => comp.isEVI();

        public override bool isDigital() => comp.isDigital();

        public override bool isVariableSpeed() => comp.isVariableSpeed();

        public override bool isInverter() => comp.isInverter();

        public override double getVNom() => comp.getVNom();

        public SeprResult SeprLt { get; private set; }

        public SeprResult SeprMt { get; private set; }

        /// <summary>
        /// EN 13215 rating points A, B, C and D: ambient °C.
        /// </summary>
        private static readonly double[] SeprAmbients = { 35.0, 25.0, 15.0, 5.0 };

        /// <summary>
        /// Annual hours weighting each SEPR point: those of a central European year in the 10 K band
        /// around it. An assumption; the standard's own climate table is not in the repository.
        /// </summary>
        private static readonly double[] SeprHours = { 100.0, 1000.0, 2900.0, 4760.0 };

        /// <summary>
        /// Units with more capacity at point A (kW) declare their COPs instead of a SEPR.
        /// </summary>
        private const double LtSeprMaxCapacity = 8.0;
        private const double MtSeprMaxCapacity = 20.0;

        private bool rated;

        /// <summary>
        /// Rates the unit at the conditions' ambient and completes the conditions with the cycle it
        /// runs. A unit with condenser data (u_data: heat rejection, fan power and fan current as
        /// polynomials in ambient and condensing temperature) condenses where the compressor's heat
        /// rejection equals the condenser's, with the unit's liquid subcooling. A gas-cooler unit
        /// follows its Co2Data. A unit with neither (HLR) runs at the conditions' condensing
        /// temperature or, assumeAirCooled, as far above the ambient as in the standard unit rating.
        /// </summary>
        public ErrorCode calculate(OpConditions op, ProductClass productClass, bool matchRequirement, bool assumeAirCooled)
        {
            values.Clear();
            rated = false;
            double ambient = op.ambient;
            double fanPower = 0.0;
            double fanCurrent = 0.0;
            double auxiliary = 0.0;
            double fanSpeed = ControllerFanSpeed(op);
            ErrorCode ec;
            bool gasCooler = CUType == CuType.CO2 && Co2Data != null && Co2Data.FunctionMaxSpeed > 0;
            if (gasCooler)
            {
                ec = GasCooler(op, productClass, matchRequirement, ref fanSpeed);
                fanPower = Co2Data.FanPowEqufanAOConstantTerm + fanSpeed * (Co2Data.FanPowEqufanAO1DegreeTermCoeff + fanSpeed * (Co2Data.FanPowEqufanAO2DegreeTermCoeff + fanSpeed * Co2Data.FanPowEqufanAO3DegreeTermCoeff));
                auxiliary = Co2Data.AuxiliaryPowerLoss;
            }
            else if (u_data != null)
            {
                ec = Balance(op, productClass, matchRequirement);
                fanPower = PolynomialFit.Evaluate(u_data.coeffPel, ambient, op.CondensingTemperature);
                fanCurrent = PolynomialFit.Evaluate(u_data.coeffI, ambient, op.CondensingTemperature);
                fanSpeed = double.IsNaN(fanSpeed) ? 100.0 : fanSpeed;
            }
            else
            {
                if (assumeAirCooled)
                {
                    op.useCondTemp = true;
                    op.CondensingTemperature = ambient + OpCondsPresetManager.CuMedTempPresets.CondensingTemperature - OpCondsPresetManager.CuMedTempPresets.Ambient;
                }
                ec = Rate(op, productClass, matchRequirement);
                fanSpeed = 0.0;
            }
            if (!rated)
            {
                return ec;
            }

            foreach (Params p in new[] { Params.Capacity, Params.Power, Params.Current, Params.MassFlow, Params.HeatRejection, Params.HeatingCapacity, Params.DischargeTemp, Params.InjectionMassFlow, Params.TsiDew, Params.IntermediatePressure, Params.LiquidInjectionMassFlow })
            {
                values[p] = comp.getValue(p);
            }
            bool transcritical = !op.useCondTemp && op.CondensingPressure >= refrigerant.critPress;
            values[Params.LoadRatio] = comp.getValue(Params.SubcoolerCapacity);
            values[Params.Power] += fanPower + auxiliary;
            values[Params.Current] += fanCurrent;
            values[Params.FanPower] = fanPower;
            values[Params.FanSpeed] = fanSpeed;
            values[Params.CondTemp] = transcritical ? op.LiquidTemperature : op.CondensingTemperature;
            values[Params.CondPressure] = op.CondensingPressure;
            values[Params.DischAbsPressure] = op.pressDis;
            values[Params.Subcooling] = transcritical ? 0.0 : op.Subcooling;
            values[Params.CoolGasTemp] = op.LiquidTemperature;
            values[Params.LiquidTemp] = isEVI() ? comp.getValue(Params.LiquidTemp) : op.LiquidTemperature;
            if (gasCooler && Co2Data.LiqReceiverPressure > 0)
            {
                // The receiver flashes the gas-cooler outlet: its vapour bypasses to suction, its
                // saturated liquid feeds the evaporator.
                double pr = Co2Data.LiqReceiverPressure;
                double tr = refrigerant.p1_t_B(pr);
                double hLiquid = refrigerant.h_L(tr);
                double hOut = transcritical ? refrigerant.h_V(op.LiquidTemperature, op.CondensingPressure) : refrigerant.h_L(op.LiquidTemperature);
                double quality = (hOut - hLiquid) / (refrigerant.h_V(refrigerant.t_p_D(pr), pr) - hLiquid);
                values[Params.ByPassMassFlow] = values[Params.MassFlow] * Math.Clamp(quality, 0.0, 1.0);
                values[Params.LiquidTemp] = tr;
            }
            if (isVariableSpeed())
            {
                RequiredHzSpeed = comp.RequiredHzSpeed;
            }
            return ec;
        }

        /// <summary>
        /// The EN 13215 figures for the unit's application ranges (null for a range it does not
        /// serve) from its ratings at the four ambient points at the condensing-unit presets: the SEPR,
        /// cooling over electrical energy with the points weighted by their annual hours, or the COP
        /// at each point for units above the SEPR capacity range. Error is the code of the first
        /// point that could not be rated.
        /// </summary>
        public void CalcSepr()
        {
            SeprLt = ApplicationRangeIsInFilterSet(ModelFilterOptions.LowTempModels) ? Sepr(OpCondsPresetManager.CuLowTempPresets, LtSeprMaxCapacity) : null;
            SeprMt = ApplicationRangeIsInFilterSet(ModelFilterOptions.MediumTempModels) ? Sepr(OpCondsPresetManager.CuMedTempPresets, MtSeprMaxCapacity) : null;
        }

        private SeprResult Sepr(OpCondsPreset preset, double maxCapacity)
        {
            var result = new SeprResult { COP = new double[SeprAmbients.Length] };
            double cooling = 0.0;
            double power = 0.0;
            for (int i = 0; i < SeprAmbients.Length; i++)
            {
                var op = new OpConditions();
                op.SetToPreset(preset, MeasurementUnits.SI);
                op.ambient = SeprAmbients[i];
                ErrorCode ec = calculate(op, ProductClass.CondUnit, false, true);
                if (ec >= ErrorCode.FirstFatalError)
                {
                    result.Error = ec;
                    return result;
                }
                result.UsesCOP |= i == 0 && getValue(Params.Capacity) > maxCapacity;
                result.COP[i] = getValue(Params.Capacity) / getValue(Params.Power);
                cooling += SeprHours[i] * getValue(Params.Capacity);
                power += SeprHours[i] * getValue(Params.Power);
            }
            result.Sepr = result.UsesCOP ? 0.0 : cooling / power;
            return result;
        }

        /// <summary>
        /// The condensing temperature, between the ambient (or the evaporating temperature) and
        /// maxCond, where the compressor rejects what the condenser does, by bisection.
        /// </summary>
        private ErrorCode Balance(OpConditions op, ProductClass productClass, bool matchRequirement)
        {
            op.useCondTemp = true;
            op.useLiq = false;
            op.Subcooling = u_data.subcooling;
            Func<double, double> excess = tc =>
            {
                op.CondensingTemperature = tc;
                Rate(op, productClass, matchRequirement);
                return rated ? comp.getValue(Params.HeatRejection) - PolynomialFit.Evaluate(u_data.coeffCap, op.ambient, tc) : double.PositiveInfinity;
            };
            double low = Math.Max(op.ambient, op.EvaporatingTemperature);
            double high = maxCond;
            if (excess(high) > 0.0)
            {
                return ErrorCode.HighAmbient;
            }
            while (high - low > 1e-4)
            {
                double mid = (low + high) / 2.0;
                if (excess(mid) > 0.0)
                    low = mid;
                else
                    high = mid;
            }
            op.CondensingTemperature = high;
            return Rate(op, productClass, matchRequirement);
        }

        /// <summary>
        /// The gas cooler of a CO2 unit. Its outlet lies above the ambient by an approach that falls
        /// linearly from the min-speed to the max-speed line as the fan output rises; without
        /// controller settings the fans slow down to hold the outlet at the switch point. With the
        /// gas-cooler subcooling below the critical temperature the unit condenses at outlet plus
        /// subcooling; otherwise the pressure follows the P2 equation of the outlet temperature, not
        /// below the transcritical minimum. Above the maximum pressure the ambient is too high.
        /// </summary>
        private ErrorCode GasCooler(OpConditions op, ProductClass productClass, bool matchRequirement, ref double fanSpeed)
        {
            Co2UnitData d = Co2Data;
            double dtMin = d.DeltaTMinSpeedConstantTerm + d.DeltaTMinSpeedFirstDegreeTermCoeff * op.ambient;
            double dtMax = d.DeltaTMaxSpeedConstantTerm + d.DeltaTMaxSpeedFirstDegreeTermCoeff * op.ambient;
            double span = d.FunctionMaxSpeed - d.FunctionMinSpeed;
            double needed = d.SwitchPointTemperature - op.ambient;
            if (double.IsNaN(fanSpeed))
            {
                fanSpeed = needed <= dtMax ? d.FunctionMaxSpeed : needed >= dtMin ? d.FunctionMinSpeed : d.FunctionMinSpeed + span * (dtMin - needed) / (dtMin - dtMax);
            }
            double tOut = op.ambient + dtMin + (dtMax - dtMin) * (span > 0 ? Math.Clamp((fanSpeed - d.FunctionMinSpeed) / span, 0.0, 1.0) : 1.0);
            if (tOut + d.GasCoolerSubcooling < refrigerant.CritTemp)
            {
                op.useCondTemp = true;
                op.CondensingTemperature = tOut + d.GasCoolerSubcooling;
                op.useLiq = false;
                op.Subcooling = d.GasCoolerSubcooling;
                return Rate(op, productClass, matchRequirement);
            }
            double p = Math.Max(d.MinTranscriticalGasCoolerPressure, d.P2EquConstantTerm + tOut * (d.P2EquFirstDegreeTermCoeff + tOut * (d.P2EquSecondDegreeTermCoeff + tOut * d.P2EquThirdDegreeTermCoeff)));
            bool tooHigh = d.MaxGasCoolerPressure > 0 && p > d.MaxGasCoolerPressure;
            op.useCondTemp = false;
            op.CondensingPressure = tooHigh ? d.MaxGasCoolerPressure : p;
            op.CoolGasTemperature = tOut;
            ErrorCode ec = Rate(op, productClass, matchRequirement);
            return tooHigh ? ErrorCode.HighAmbient : ec;
        }

        /// <summary>
        /// The fan output (% of the fan's maximum) that a controlled fan's settings give at the
        /// ambient and the compressor's speed relative to its rating speed, linear in both between
        /// the table's (ascending) entries; NaN without settings.
        /// </summary>
        private double ControllerFanSpeed(OpConditions op)
        {
            var controlled = fan as ControlledFan;
            ControllerSettingsTable table = controlled?.controllerSettings?.Table;
            if (table == null || table.Ambients.Length == 0 || table.CompressorSpeeds.Length == 0)
            {
                return double.NaN;
            }
            double speed = isVariableSpeed() && comp.data.speed > 0 ? op.SpeedHz / comp.data.speed : 1.0;
            double relative = Interpolate(table.Ambients, a => Interpolate(table.CompressorSpeeds, c => table.FanSpeeds[a][c], speed), op.ambient);
            double max = controlled.controllerSettings.MaxRelativeSpeed;
            return (max > 0 ? Math.Min(relative, max) : relative) * controlled.maxSpeed;
        }

        private ErrorCode Rate(OpConditions op, ProductClass productClass, bool matchRequirement)
        {
            ErrorCode ec = op.calculateCycle(refrigerant);
            rated = ec < ErrorCode.HardOpCondStop;
            return rated ? comp.calculate(op, productClass, matchRequirement) : ec;
        }

        private static double Interpolate(double[] xs, Func<int, double> ys, double x)
        {
            int i = 0;
            while (i < xs.Length - 2 && x > xs[i + 1])
                i++;
            if (xs.Length == 1)
                return ys(0);
            double f = Math.Clamp((x - xs[i]) / (xs[i + 1] - xs[i]), 0.0, 1.0);
            return ys(i) + (ys(i + 1) - ys(i)) * f;
        }
    }
}
