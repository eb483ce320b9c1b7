/*
 * Supplies application settings and fixed build and download constants to the rest of the library.
 * Every public setting lookup goes through ApiConfig.GetApiSetting, so results are fixed values
 * rather than entries from the configuration file. Unknown names come back as an empty string. The
 * private overload is the one that reads appSettings and can write a default back, and BuildSource
 * is a settable static shared by all callers.
 */
using System;
using System.Configuration;
using System.Reflection;

namespace SelectConfiguration
{
    internal static class Config
    {
        public const string APPLICATION_ROOT = "ROOT";

        public static BuildVersion BuildConfiguration
        {
            get { return BuildVersion.INTERNAL; } // Default for API
        }

        public static string ConnectionString() => GetSetting("ConnectionString");

        public static DataPatchOption BuildSource { get; set; }

        public static Version AssemblyVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static string GetSetting(string settingName)
        {
            return ApiConfig.GetApiSetting(settingName);
        }

        /// <summary>
        /// An empty result is replaced by defaultValue, so GetSetting("X", "5") gives "5" while
        /// GetSetting("AllowUpdates", "true") still gives "false".
        /// </summary>
        public static string GetSetting(string settingName, string defaultValue)
        {
            var setting = ApiConfig.GetApiSetting(settingName);
            return string.IsNullOrEmpty(setting) ? defaultValue : setting;
        }

        /// <summary>
        /// Any text that double.TryParse rejects yields 0.0, including the empty string for unknown
        /// names and the fixed "false".
        /// </summary>
        public static double GetSettingAsDouble(string settingName)
        {
            var setting = GetSetting(settingName);
            if (double.TryParse(setting, out var value))
            {
                return value;
            }

            return 0.0;
        }

        /// <summary>
        /// A read that throws counts as missing. The default is used only when it is non-empty, and
        /// with createIfNotExists it is also added to the executable's config file and saved.
        /// </summary>
        private static string GetSetting(string settingName, string defaultValue, bool createIfNotExists)
        {
            string setting;

            try
            {
                setting = ConfigurationManager.AppSettings[settingName];
            }
            catch
            {
                setting = "";
            }

            if (string.IsNullOrEmpty(setting) && !string.IsNullOrEmpty(defaultValue))
            {
                setting = defaultValue;

                if (createIfNotExists)
                {
                    var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    config.AppSettings.Settings.Add(settingName, defaultValue);
                    config.Save();
                    // Reloads the cached section so later AppSettings reads see the newly saved
                    // key.
                    ConfigurationManager.RefreshSection("appSettings");
                }
            }

            return setting;
        }

        public static bool AllFamiliesAvailable
        {
            get { return GetSetting("AllFamiliesAvailable")?.ToLower() == "true"; }
        }

        public static bool ShowModelsFromCollapsedGroups
        {
            get { return GetSetting("ShowModelsFromCollapsedGroups")?.ToLower() == "true"; }
        }

        public static bool DebugLoggingEnabled
        {
            get
            {
                return false;
            }
        }

        // On demand data download constants
        public static int DownloadChunkSize { get { return 2000000; } }
        public static int DownloadChunkInterval { get { return 1000; } }
        public static int DownloadImageInterval { get { return 1; } }
    }
}
