namespace BrireBex.SelectObjects
{
    /// <summary>
    /// Catalogue families the front ends single out, by family index. Component families carry the
    /// reader's +2000 offset on their category number.
    /// </summary>
    internal enum ProductFamily
    {
        ObbemexLiquidInjection = 2000 + (int)CategoryType.ObbemexLiquidInjection
    }
}
