namespace BrireBex.Models
{
    /// <summary>
    /// A user-defined condensing unit.
    /// </summary>
    public class CustomCondensingUnitModel
    {
    }
}
