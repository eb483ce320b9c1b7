/*
 * Reports version strings for the database, the data set, the running software and the refrigerant
 * library. Most of them are read from the injected select data manager's VersionInfo and
 * Refrigerants. The database revision prefers the optional database version manager when one was
 * supplied. Without it, the revision falls back to VersionInfo's DataVersion, and then to a fixed
 * "DB Unavailable" text.
 */
using System.Linq;
using BrireBex.Abstract;
using BrireBex.SelectObjects;
using BrireBex.ViewModels;

namespace BrireBex.Concrete
{
    internal class VersionManager : IVersionManager
    {
        private readonly ISelectDataManager _selectData;
        private readonly IDatabaseVersionManager _databaseVersionManager;
        public ISelectDataManager SelectData
        {
            get { return _selectData; }
        }
        public IDatabaseVersionManager DatabaseVersionManager
        {
            get { return _databaseVersionManager; }
        }

        public VersionManager(ISelectDataManager selectData, IDatabaseVersionManager databaseVersionManager)
        {
            _selectData = selectData;
            _databaseVersionManager = databaseVersionManager;
        }

        /// <summary>
        /// Leaves the database version manager null, so GetDatabaseRevisionVersion uses only the
        /// select data's version info or the "DB Unavailable" text.
        /// </summary>
        public VersionManager(ISelectDataManager selectData)
        {
            _selectData = selectData;
        }

        public string GetDatabaseRevisionVersion()
        {
            if (DatabaseVersionManager != null)
            {
                return DatabaseVersionManager.GetDatabaseRevisionVersion();
            }
            if (_selectData.VersionInfo != null)
            {
                return _selectData.VersionInfo.DataVersion.ToString();
            }
               
                return "DB Unavailable";
            
        }
        public string  GetDataVersion()
        {
            return SelectData.VersionInfo.DataFullVersionInfo;
        }

        public string GetSoftwareVersion()
        {
            return SelectConfiguration.Config.AssemblyVersion().ToString();
        }
        public string GetASEREPVersion()
        {
            // Only the first refrigerant's library version is reported. An empty list and a null
            // version on the first entry both give "Not Available".
            if (_selectData.Refrigerants.Count > 0)
            {
                return _selectData.Refrigerants.First().LibVersionNumber ?? "Not Available";
            }
            return "Not Available";

        }


        /// <summary>
        /// Copies VersionInfo's minimum and current data level and version into a new view model,
        /// without any null check on VersionInfo.
        /// </summary>
        public VersionInfoViewModel GetFullVersionInfo()
        {
            return new VersionInfoViewModel
            {
                MinDataLevel = SelectData.VersionInfo.MinDataLevel,
                MinDataVersion = SelectData.VersionInfo.MinDataVersion,
                DataLevel = SelectData.VersionInfo.DataLevel,
                DataVersion = SelectData.VersionInfo.DataVersion
            };
        }
    }
}
