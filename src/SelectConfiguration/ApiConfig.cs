namespace SelectConfiguration
{
    internal static class ApiConfig
    {
        public static string GetApiSetting(string settingName)
        {
            // In API mode, settings return fixed defaults
            switch (settingName)
            {
                case "AllowUpdates":
                    return "false";
                case "AppDataPath":
                case "AppDataInstallPath":
                    return Config.APPLICATION_ROOT; // Default app root
                // Any other name, ConnectionString included, yields an empty string and never
                // null.
                default:
                    return string.Empty; // Safe default for unknown settings
            }
        }
    }
}
