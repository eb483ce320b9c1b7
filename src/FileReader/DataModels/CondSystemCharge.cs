namespace FileReader.DataModels
{
  /// <summary>
  /// Condensing unit charge
  /// </summary>
  internal class CondSystemCharge
  {
    /// <summary>
    /// Condensing unit ID
    /// </summary>
    public int IdCun { get; set; }

    /// <summary>
    /// Minimum charge
    /// </summary>
    public double MinCharge { get; set; }

    /// <summary>
    /// LPS free volume
    /// </summary>
    public double FreeVolumeLPS { get; set; }

    /// <summary>
    /// HPS free volume
    /// </summary>
    public double FreeVolumeHPS { get; set; }

    /// <summary>
    /// Condenser volume
    /// </summary>
    public double CondenserVolume { get; set; }

    /// <summary>
    /// Condensing line volume
    /// </summary>
    public double CondensingLineVolume { get; set; }

    /// <summary>
    /// Receiver volume
    /// </summary>
    public double ReceiverVolume { get; set; }

    /// <summary>
    /// Liquid line volume
    /// </summary>
    public double LiquidLineVolume { get; set; }
  }
}
