namespace FileReader.DataModels
{
  /// <summary>
  /// Condensing unit model
  /// </summary>
  internal class CondMod
  {
    /// <summary>
    /// Condensing unit model ID
    /// </summary>
    public int IdUra { get; set; }

    /// <summary>
    /// Equation model code (Condensing Unit)
    /// </summary>
    public int EquationCode { get; set; }

    /// <summary>
    /// FCE max refrigeration capacity limit
    /// </summary>
    public double FctMaxLimit { get; set; }

    /// <summary>
    /// FCE min refrigeration capacity limit
    /// </summary>
    public double FctMinLimit { get; set; }

    /// <summary>
    /// Term coefficients of the equations
    /// </summary>
    public double[] EquTermsNotVariable { get; set; }
  }
}
