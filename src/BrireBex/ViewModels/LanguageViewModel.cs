/*
 * A selectable language with a display name and a code.
 */
namespace BrireBex.ViewModels
{
    public class LanguageViewModel : ViewModelBase
    {
        #region Properties

        public string DisplayName { get; set; }

        public string Code { get; set; }

        #endregion

        public LanguageViewModel()
        {
            DisplayName = string.Empty;
            // Code defaults to "En" when no other language has been set.
            Code = "En";
        }
    }
}
