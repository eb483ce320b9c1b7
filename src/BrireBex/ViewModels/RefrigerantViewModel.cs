namespace BrireBex.ViewModels
{
    internal class RefrigerantViewModel
    {
        /// <summary>
        /// Critical pressure in the units of the pack's condensing pressure.
        /// </summary>
        public double CritPress { get; set; }
    }
}
