namespace BrireBex.ViewModels
{
    internal class UserDetailsViewModel
    {
        /// <summary>
        /// A two-letter ISO region code; older records hold the country's English name.
        /// </summary>
        public string Country { get; set; }
    }
}
