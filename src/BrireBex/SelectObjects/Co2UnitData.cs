/*
 * Holds the gas-cooler parameters of a CO2 unit as plain settable numbers. These are the liquid
 * receiver pressure, the switch-point temperature, pressure limits, fan maximum speed, subcooling
 * and auxiliary loss. It also holds the terms of the equations named by the DeltaT, P2Equ,
 * FanPowEqu and AUEqu prefixes. Nothing is computed here, and every property stays zero until
 * assigned.
 */
namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The gas-cooler model of a CO2 unit (condmod.DWM) with its receiver pressure and switch point.
    /// </summary>
    public class Co2UnitData
    {
        public double LiqReceiverPressure { get; set; }

        public double SwitchPointTemperature { get; set; }

        public double DeltaTMinSpeedConstantTerm { get; set; }

        public double DeltaTMinSpeedFirstDegreeTermCoeff { get; set; }

        public int FunctionMinSpeed { get; set; }

        public double DeltaTMaxSpeedConstantTerm { get; set; }

        public double DeltaTMaxSpeedFirstDegreeTermCoeff { get; set; }

        public int FunctionMaxSpeed { get; set; }

        /// <summary>
        /// These four are the constant, first-, second- and third-degree terms of one polynomial,
        /// so they only mean something when read together.
        /// </summary>
        public double P2EquConstantTerm { get; set; }

        public double P2EquFirstDegreeTermCoeff { get; set; }

        public double P2EquSecondDegreeTermCoeff { get; set; }

        public double P2EquThirdDegreeTermCoeff { get; set; }

        public double MaxGasCoolerPressure { get; set; }

        public double MinTranscriticalGasCoolerPressure { get; set; }

        public double FanPowEqufanAOConstantTerm { get; set; }

        public double FanPowEqufanAO1DegreeTermCoeff { get; set; }

        public double FanPowEqufanAO2DegreeTermCoeff { get; set; }

        public double FanPowEqufanAO3DegreeTermCoeff { get; set; }

        public int FanMaxSpeed { get; set; }

        public double AUEquReynoldsCoefficient { get; set; }

        public double AUEquReynoldsExponent { get; set; }

        public double AUEqufanAOExponent { get; set; }

        public double AuxiliaryPowerLoss { get; set; }

        public double GasCoolerSubcooling { get; set; }
    }
}
