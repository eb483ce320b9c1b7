namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The standard rating conditions, in SI.
    /// Compressors: EN 12900 (LT -35/40 °C, MT -10/45 °C with suction gas 20 °C, HT 5/50 °C with
    /// 10 K superheat, no subcooling) and AHRI 540 (LT -25/105 °F, MT 20/120 °F with return gas
    /// 65 °F, HT 45/130 °F with 20 °F superheat, 15 °F subcooling).
    /// CO2 compressors: LT subcritical -35/-5 °C (AHRI -25/20 °F), MT -10 °C and HT 5 °C (AHRI 20 °F
    /// and 45 °F) transcritical at 90 bar (AHRI 1300 psia) with a 35 °C (95 °F) gas cooler outlet;
    /// 10 K (20 °F) superheat.
    /// Condensing units: the same evaporating and suction conditions at 32 °C ambient (EN 13215) or
    /// 95 °F ambient (AHRI), with the unit's own subcooling. The CO2 low-temperature module of a
    /// booster unit (new-cool option) discharges into the medium-temperature suction, so its low-temp
    /// sets condense at the MT evaporating temperature.
    /// </summary>
    public static class OpCondsPresetManager
    {
        const double EnAmbient = 32.0;
        const double Co2GasCoolerPressure = 90.0;
        const double Co2GasCoolerOutlet = 35.0;
        const double Co2Superheat = 10.0;

        static readonly double AhriAmbient = F(95.0);
        static readonly double AhriCo2GasCoolerPressure = UnitConversions.ConvertToSI(1300.0, Params.EvapPressure, MeasurementUnits.Imperial);

        public static OpCondsPreset EnLowTempPresets { get; } = Standard(-35.0, 40.0, true, 20.0, 0.0, EnAmbient);
        public static OpCondsPreset EnMedTempPresets { get; } = Standard(-10.0, 45.0, true, 20.0, 0.0, EnAmbient);
        public static OpCondsPreset EnHighTempPresets { get; } = Standard(5.0, 50.0, false, 10.0, 0.0, EnAmbient);

        public static OpCondsPreset AhriLowTempPresets { get; } = Standard(F(-25.0), F(105.0), true, F(65.0), DF(15.0), AhriAmbient);
        public static OpCondsPreset AhriMedTempPresets { get; } = Standard(F(20.0), F(120.0), true, F(65.0), DF(15.0), AhriAmbient);
        public static OpCondsPreset AhriHighTempPresets { get; } = Standard(F(45.0), F(130.0), false, DF(20.0), DF(15.0), AhriAmbient);

        public static OpCondsPreset R744LowTempPresets { get; } = Standard(-35.0, -5.0, false, Co2Superheat, 0.0, EnAmbient);
        public static OpCondsPreset R744MedTempPresets { get; } = Transcritical(-10.0, Co2GasCoolerPressure, Co2GasCoolerOutlet, Co2Superheat, EnAmbient);
        public static OpCondsPreset R744HighTempPresets { get; } = Transcritical(5.0, Co2GasCoolerPressure, Co2GasCoolerOutlet, Co2Superheat, EnAmbient);

        public static OpCondsPreset AhriR744LowTempPresets { get; } = Standard(F(-25.0), F(20.0), false, DF(20.0), DF(15.0), AhriAmbient);
        public static OpCondsPreset AhriR744MedTempPresets { get; } = Transcritical(F(20.0), AhriCo2GasCoolerPressure, F(95.0), DF(20.0), AhriAmbient);
        public static OpCondsPreset AhriR744HighTempPresets { get; } = Transcritical(F(45.0), AhriCo2GasCoolerPressure, F(95.0), DF(20.0), AhriAmbient);

        public static OpCondsPreset CuLowTempPresets { get; } = Standard(-35.0, 40.0, true, 20.0, 0.0, EnAmbient);
        public static OpCondsPreset CuMedTempPresets { get; } = Standard(-10.0, 45.0, true, 20.0, 0.0, EnAmbient);
        public static OpCondsPreset CuHighTempPresets { get; } = Standard(5.0, 50.0, false, 10.0, 0.0, EnAmbient);

        public static OpCondsPreset AhriCuLowTempPresets { get; } = Standard(F(-25.0), F(105.0), true, F(65.0), 0.0, AhriAmbient);
        public static OpCondsPreset AhriCuMedTempPresets { get; } = Standard(F(20.0), F(120.0), true, F(65.0), 0.0, AhriAmbient);
        public static OpCondsPreset AhriCuHighTempPresets { get; } = Standard(F(45.0), F(130.0), false, DF(20.0), 0.0, AhriAmbient);

        public static OpCondsPreset R744CuLowTempPresets { get; } = Transcritical(-35.0, Co2GasCoolerPressure, Co2GasCoolerOutlet, Co2Superheat, EnAmbient);
        public static OpCondsPreset R744CuNewCoolLowTempPresets { get; } = Standard(-35.0, -10.0, false, Co2Superheat, 0.0, EnAmbient);
        public static OpCondsPreset R744CuMedTempPresets { get; } = Transcritical(-10.0, Co2GasCoolerPressure, Co2GasCoolerOutlet, Co2Superheat, EnAmbient);
        public static OpCondsPreset R744CuHighTempPresets { get; } = Transcritical(5.0, Co2GasCoolerPressure, Co2GasCoolerOutlet, Co2Superheat, EnAmbient);

        public static OpCondsPreset AhriR744CuLowTempPresets { get; } = Transcritical(F(-25.0), AhriCo2GasCoolerPressure, F(95.0), DF(20.0), AhriAmbient);
        public static OpCondsPreset AhriR744CuNewCoolLowTempPresets { get; } = Standard(F(-25.0), F(20.0), false, DF(20.0), 0.0, AhriAmbient);
        public static OpCondsPreset AhriR744CuMedTempPresets { get; } = Transcritical(F(20.0), AhriCo2GasCoolerPressure, F(95.0), DF(20.0), AhriAmbient);
        public static OpCondsPreset AhriR744CuHighTempPresets { get; } = Transcritical(F(45.0), AhriCo2GasCoolerPressure, F(95.0), DF(20.0), AhriAmbient);

        static OpCondsPreset Standard(double evap, double cond, bool useSGR, double suctionGas, double subcooling, double ambient)
        {
            return new OpCondsPreset
            {
                EvaporatingTemperature = evap,
                CondensingTemperature = cond,
                UseSGR = useSGR,
                SuctionGas = suctionGas,
                Subcooling = subcooling,
                Ambient = ambient
            };
        }

        static OpCondsPreset Transcritical(double evap, double gasCoolerPressure, double gasCoolerOutlet, double superheat, double ambient)
        {
            return new OpCondsPreset
            {
                EvaporatingTemperature = evap,
                CondensingPressure = gasCoolerPressure,
                CoolGasTemperature = gasCoolerOutlet,
                UseSGR = false,
                SuctionGas = superheat,
                Ambient = ambient
            };
        }

        static double F(double fahrenheit)
        {
            return UnitConversions.ConvertToSI(fahrenheit, Params.Temperature, MeasurementUnits.Imperial);
        }

        static double DF(double fahrenheitDifference)
        {
            return UnitConversions.ConvertToSI(fahrenheitDifference, Params.TempDiff, MeasurementUnits.Imperial);
        }
    }
}
