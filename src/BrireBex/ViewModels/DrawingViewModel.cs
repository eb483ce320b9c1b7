/*
 * Names one drawing by display name, file name and optional 3D drawing name.
 */
namespace BrireBex.ViewModels
{
    class DrawingViewModel : ViewModelBase
    {
        #region Properties

        public string DisplayName { get; set; }
        public string FileName { get; set; }
        public string Drawing3dName { get; set; }

        #endregion Properties

        public DrawingViewModel()
        {
            DisplayName = string.Empty;
            FileName = string.Empty;
            // Drawing3dName is left null, while the other two names start empty.
            Drawing3dName = null;
        }
    }
}
