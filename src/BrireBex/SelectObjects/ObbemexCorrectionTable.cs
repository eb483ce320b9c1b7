namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The rows sharing one table index.
    /// </summary>
    public class ObbemexCorrectionTable
    {
        public ObbemexCorrectionTable(ObbemexCorrectionDataItem[] items)
        {
            Items = items;
            Index = items[0].Index;
        }

        public int Index { get; }

        public ObbemexCorrectionDataItem[] Items { get; }
    }
}
