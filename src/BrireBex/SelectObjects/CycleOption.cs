namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The system cycle chosen for a booster-compatible model, as an index of the front end's cycle
    /// option list; Standard (the first entry) is the single-stage cycle.
    /// </summary>
    internal enum CycleOption
    {
        Standard = 0
    }
}
