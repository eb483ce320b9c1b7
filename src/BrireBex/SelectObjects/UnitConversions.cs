namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Converts values between the core's SI units and the caller's units.
    /// SI: °C, bar absolute, kW, g/s, m³/h. Imperial: °F, psia, Btu/h (power W), lb/h, ft³/h.
    /// KCal: °C, bar, kcal/h (power kW), kg/h, m³/h. Temperature differences are K or °F
    /// (Rankine) differences. Params without a dimension (current, ratios, codes) pass unchanged.
    /// </summary>
    public static class UnitConversions
    {
        const double PsiPerBar = 14.503773773375084;
        const double BtuPerHourPerKw = 3600000.0 / 1055.05585262;
        const double KcalPerHourPerKw = 3600.0 / 4.1868;
        const double KgPerHourPerGramPerSecond = 3.6;
        const double PoundsPerKg = 1.0 / 0.45359237;
        const double CubicFeetPerCubicMetre = 1.0 / (0.3048 * 0.3048 * 0.3048);

        public static double ConvertToSI(double value, Params param, MeasurementUnits units)
        {
            GetFactor(param, units, out double factor, out double offset);
            return (value - offset) / factor;
        }

        public static double ConvertFromSI(double value, Params param, MeasurementUnits units)
        {
            GetFactor(param, units, out double factor, out double offset);
            return value * factor + offset;
        }

        /// <summary>
        /// Speed in Hz of a motor turning at rpm, given its nominal speed at the supply frequency.
        /// </summary>
        public static double ConvertRpmToHz(double rpm, int frequency, double nominalSpeed)
        {
            return rpm * frequency / nominalSpeed;
        }

        /// <summary>
        /// Caller value = SI value * factor + offset.
        /// </summary>
        static void GetFactor(Params param, MeasurementUnits units, out double factor, out double offset)
        {
            factor = 1.0;
            offset = 0.0;
            bool imperial = units == MeasurementUnits.Imperial;
            bool kcal = units == MeasurementUnits.KCal;

            switch (param)
            {
                case Params.Temperature:
                case Params.CondTemp:
                case Params.DischargeTemp:
                case Params.LiquidTemp:
                case Params.TsiDew:
                case Params.TsiBubble:
                case Params.CoolGasTemp:
                    if (imperial)
                    {
                        factor = 1.8;
                        offset = 32.0;
                    }
                    break;
                case Params.TempDiff:
                case Params.Subcooling:
                case Params.CompressorSuperheat:
                    if (imperial)
                        factor = 1.8;
                    break;
                case Params.EvapPressure:
                case Params.CondPressure:
                case Params.DischAbsPressure:
                case Params.IntermediatePressure:
                case Params.FlashTankPressure:
                    if (imperial)
                        factor = PsiPerBar;
                    break;
                case Params.Capacity:
                case Params.HeatRejection:
                case Params.HeatingCapacity:
                case Params.SubcoolerCapacity:
                case Params.LoadRatio:
                    if (imperial)
                        factor = BtuPerHourPerKw;
                    else if (kcal)
                        factor = KcalPerHourPerKw;
                    break;
                case Params.Power:
                case Params.FanPower:
                    if (imperial)
                        factor = 1000.0;
                    break;
                case Params.MassFlow:
                case Params.InjectionMassFlow:
                case Params.LiquidInjectionMassFlow:
                case Params.ByPassMassFlow:
                    if (imperial)
                        factor = KgPerHourPerGramPerSecond * PoundsPerKg;
                    else if (kcal)
                        factor = KgPerHourPerGramPerSecond;
                    break;
                case Params.Displacement:
                case Params.SweptVol:
                    if (imperial)
                        factor = CubicFeetPerCubicMetre;
                    break;
            }
        }
    }
}
