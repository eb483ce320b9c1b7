/*
 * Supplies language data through one lazily created shared instance whose language folder is the
 * "Languages" subfolder next to the executing assembly. The constructor sets LanguagePath first
 * and then lists the available languages, and both public methods pass straight to inherited
 * base-class helpers.
 */
using BrireBex.Abstract;
using BrireBex.Concrete;
using BrireBex.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SelectLib
{
    internal class ApiLanguageDataProvider : LanguageDataProviderBase, ILanguageDataProvider
    {
        #region Instance

        private static ApiLanguageDataProvider _instance;

        public static ILanguageDataProvider Instance
        {
            get
            {
                // The instance is built on first access to Instance, and every later access
                // returns that same object.
                if (_instance == null)
                {
                    _instance = new ApiLanguageDataProvider();
                }
                return _instance;
            }
        }

        private string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        private ApiLanguageDataProvider()
        {
            // The path ends with a directory separator, for example C:\App Dir\Languages\.
            LanguagePath = Path.Combine(AssemblyDirectory, "Languages") + Path.DirectorySeparatorChar;
            // Runs only after LanguagePath has been assigned.
            GetAvailableLanguages();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the language data for the given language.
        /// </summary>
        public Dictionary<string, string> GetLanguageData(string language)
        {
            return GetLanguageDataFromLanguagePath(language);
        }

        /// <summary>
        /// Returns the available languages.
        /// </summary>
        /// <returns>List of language view models</returns>
        public List<LanguageViewModel> GetAvailableLanguages()
        {
            return GetAvailableLanguagesFromFiles();
        }
        #endregion
    }
}
