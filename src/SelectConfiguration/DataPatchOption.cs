/*
 * Plain record of a key, folder, origin path and visibility flags with no logic or validation;
 * Config.BuildSource stores one.
 */
namespace SelectConfiguration
{
    internal class DataPatchOption
    {
        public string Key { get; set; }
        public string FolderName { get; set; }
        public string OriginPath { get; set; }
        public bool IsPublic { get; set; }
        public bool IsDefault { get; set; }
        public bool IsDeletable { get; set; }
        public bool IsHidden { get; set; }

        public DataPatchOption()
        {
        }
    }
}
