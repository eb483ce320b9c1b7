/*
 * Declares four getters that return version strings and one that returns a VersionInfoViewModel.
 */
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    internal interface IVersionManager
    {
        string GetDatabaseRevisionVersion();

        string GetDataVersion();

        string GetSoftwareVersion();

        string GetASEREPVersion();

        VersionInfoViewModel GetFullVersionInfo();
    }
}
