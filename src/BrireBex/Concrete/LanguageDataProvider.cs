using BrireBex.Abstract;
using BrireBex.ViewModels;
using SelectConfiguration;
using SelectLogging;
using System.Collections.Generic;

namespace BrireBex.Concrete
{
	/// <summary>
	/// A singleton language provider that will load the current language from a file. 
	/// </summary>
    internal class LanguageDataProvider : LanguageDataProviderBase, ILanguageDataProvider
	{
		private static LanguageDataProvider _instance = null;
		public static ILanguageDataProvider Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new LanguageDataProvider();
				}
				return _instance;
			}
		}

		/// <summary>
		/// The path only takes effect when no instance exists yet. Once Instance or an earlier call
		/// has created one, the same provider is returned and languagePath is ignored.
		/// </summary>
		public static ILanguageDataProvider GetInstance(string languagePath)
		{
			if (_instance == null)
			{
				_instance = new LanguageDataProvider(languagePath);
			}
			return _instance;
		}

		/// <summary>
		/// Creates a new language provider, using the language path from the configuration. 
		/// </summary>
		public LanguageDataProvider() : base()
		{
			var allowUpdates = Config.GetSetting("AllowUpdates") == "true";
			// With updates allowed, files come from the user's local application data folder,
			// otherwise from beside the application. The setting must equal "true" exactly.
			var langPath = allowUpdates ? Config.GetSetting("LanguagePath") : Config.GetSetting("LanguageInstallPath");
			var localFolder = allowUpdates ? System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) : System.AppDomain.CurrentDomain.BaseDirectory;

			if (Config.BuildConfiguration != BuildVersion.TEST && !string.IsNullOrWhiteSpace(langPath))
			{
				// Builds other than TEST read a configured path from a subfolder named after the
				// build configuration.
				langPath += Config.BuildConfiguration + System.IO.Path.DirectorySeparatorChar.ToString();
			}

			if (!string.IsNullOrWhiteSpace(langPath))
			{
				// Plain concatenation adds no separator, so the configured path must carry its
				// own.
				LanguagePath = localFolder + langPath;
			}
			else
			{
				//load with default
				LanguagePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Languages");
			}
		}

		/// <summary>
		/// Creates a new language provider for the specified path. 
		/// </summary>
		/// <param name="languagePath"> The path string to a folder containing language files. </param>
		public LanguageDataProvider(string languagePath) : base()
		{
			LanguagePath = languagePath;
		}

		/// <summary>
		/// Gets the Dictionary with keys and equivelent Language mapping. Will get from the file.
		/// </summary>
		/// <param name="language">A specific language to load. </param>
		/// <returns></returns>
		public Dictionary<string, string> GetLanguageData(string language)
		{
			return GetLanguageDataFromLanguagePath(language);
		}

		/// <summary>
		/// Gets all the available languages. 
		/// </summary>
		/// <returns> A list of available languages. </returns>
		public List<LanguageViewModel> GetAvailableLanguages()
		{
			return GetAvailableLanguagesFromFiles();
		}
	}
}
