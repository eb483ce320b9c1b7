namespace BrireBex.Models
{
    /// <summary>
    /// A column of the selection list.
    /// </summary>
    public enum SelectionListColumn
    {
    }
}
