/*
 * Holds four integer level and version numbers and has no logic of its own.
 */
namespace BrireBex.ViewModels
{
    internal class VersionInfoViewModel
    {
        public int MinDataLevel { get; set; }

        public int MinDataVersion { get; set; }

        public int DataLevel { get; set; }

        public int DataVersion { get; set; }
    }
}
