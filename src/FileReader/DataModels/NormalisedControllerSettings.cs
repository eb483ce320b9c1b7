/*
 * Groups a maximum relative speed and a ControllerSettingsTable under one IdUra.
 */
using BrireBex.SelectObjects;

namespace FileReader.DataModels
{
  internal class NormalisedControllerSettings
  {
    public int IdUra { get; set; }
    public double MaxRelativeSpeed { get; set; }
    public ControllerSettingsTable Table { get; set; }
  }
}
