/*
 * Holds the loaded data as int-keyed dictionaries plus two lists, exposed through IDataContainer.
 * The constructor creates every collection empty. Their setters are private, so code outside the
 * class fills them by adding entries rather than replacing them.
 */
using BrireBex.SelectObjects;
using BrireBex.SelectObjects.Interfaces;
using System.Collections.Generic;

namespace FileReader.Concrete
{
  internal sealed class DataStore : IDataContainer
  {
    /// <summary>
    /// VersionInfo is the only member that can be replaced from outside; it starts as a new
    /// DataVersionInfo.
    /// </summary>
    public DataVersionInfo VersionInfo { get; set; }
    public Dictionary<int, Refrigerant> Refrigerants { get; private set; }

    public Dictionary<int, Family> Families { get; private set; }

    public Dictionary<int, PowerSupply> PowerSupplies { get; private set; }

    public Dictionary<int, EnvelopeType> EnvelopeTypes { get; private set; }

    public Dictionary<int, Compressor> Compressors { get; private set; }

    /// <summary>
    /// Holds the same value type as Compressors but in a separate dictionary, so one int key can
    /// appear in both.
    /// </summary>
    public Dictionary<int, Compressor> HiddenCompressors { get; private set; }

    public Dictionary<int, CondensingUnit> CondensingUnits { get; private set; }

    public Dictionary<int, Component> Components { get; private set; }

    public Dictionary<int, MotorCode> MotorCodes { get; private set; }

    public Dictionary<int, TechHeader> TechHeaders { get; private set; }

    /// <summary>
    /// A list rather than a dictionary: entries have no key here, and duplicates are kept.
    /// </summary>
    public List<ComponentFilter> ComponentFilters { get; private set; }

    public Dictionary<int, DrawingData> Drawings { get; private set; }

    public List<DayNightRecord> DayNightRecords { get; private set; }

    public DataStore()
    {
      VersionInfo = new DataVersionInfo();
      Refrigerants = new Dictionary<int, Refrigerant>();
      Families = new Dictionary<int, Family>();
      PowerSupplies = new Dictionary<int, PowerSupply>();
      EnvelopeTypes = new Dictionary<int, EnvelopeType>();
      Compressors = new Dictionary<int, Compressor>();
      HiddenCompressors = new Dictionary<int, Compressor>();
      CondensingUnits = new Dictionary<int, CondensingUnit>();
      Components = new Dictionary<int, Component>();
      MotorCodes = new Dictionary<int, MotorCode>();
      TechHeaders = new Dictionary<int, TechHeader>();
      Drawings = new Dictionary<int, DrawingData>();
      DayNightRecords = new List<DayNightRecord>();

      ComponentFilters = new List<ComponentFilter>();
    }
  }
}
