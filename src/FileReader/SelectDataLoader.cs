using BrireBex.SelectObjects.Interfaces;

namespace FileReader
{
    /// <summary>
    /// Reads a catalogue into a data container; returns false when the catalogue cannot be used.
    /// </summary>
    internal abstract class SelectDataLoader
    {
        public abstract bool LoadData(IDataContainer data);
    }
}
