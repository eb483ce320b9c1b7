/*
 * One controller settings row: relative compressor and fan speeds at one ambient value, keyed by
 * IdUra.
 */
namespace FileReader.DataModels
{
  internal class ControllerSettingsDataRow
  {
    public int IdUra { get; set; }
    public double MaxRelativeSpeed { get; set; }
    public double Ambient { get; set; }
    public double RelCompSpeed { get; set; }
    public double RelFanSpeed { get; set; }
  }
}
