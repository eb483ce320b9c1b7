namespace BrireBex.Abstract
{
    /// <summary>
    /// Handed in by the caller that owns the project database.
    /// </summary>
    internal interface IDatabaseVersionManager
    {
        string GetDatabaseRevisionVersion();
    }
}
