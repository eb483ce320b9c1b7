/*
 * Holds normalised condensing unit model values for one IdUra: delta-T terms at minimum and
 * maximum speed, gas cooler pressure limits and coefficients, and fan power and Reynolds terms.
 */
namespace FileReader.DataModels
{
  internal class NormalisedCondMod
  {
    public int IdUra { get; set; }
    public double DeltaTMinSpeedConstantTerm { get; set; }
    public double DeltaTMinSpeedFirstDegreeTermCoeff { get; set; }
    public double MinSpeedOfFunction { get; set; }
    public double DeltaTMaxSpeedConstantTerm { get; set; }
    public double DeltaTMaxSpeedFirstDegreeTermCoeff { get; set; }
    public double MaxSpeedOfFunction { get; set; }
    public double[] GasCoolerPressEquCoeffs { get; set; }
    public double MinGasCoolerTransPressAbs { get; set; }
    public double MaxGasCoolerPressAbs { get; set; }
    public double[] FanPowerCoeffs { get; set; }
    public double FanMaxSpeed { get; set; }
    public double ReynoldsCoefficient { get; set; }
    public double ReynoldsExponent { get; set; }
    public double FanAOExponent { get; set; }
    public double GasCoolerSubcooling { get; set; }

    /// <summary>
    /// Sets the ID and allocates both coefficient arrays with four zeros; the other values stay 0
    /// until assigned.
    /// </summary>
    public NormalisedCondMod(int idUra)
    {
      IdUra = idUra;
      GasCoolerPressEquCoeffs = new double[4];
      FanPowerCoeffs = new double[4];
    }
  }
}
