/*
 * Pairs a data file name with its status text.
 */
namespace BrireBex.ViewModels
{
    class FileStatusViewModel : ViewModelBase
    {
        public string DataFile { get; set; }

        public string Status { get; set; }
    }
}
