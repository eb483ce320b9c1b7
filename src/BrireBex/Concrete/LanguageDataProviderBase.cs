using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrireBex.ViewModels;

namespace BrireBex.Concrete
{
    /// <summary>
    /// Reads the language files in LanguagePath: one plain text file per language, named after its
    /// two-letter code (for example "en.txt"), holding "key=value" lines. The key "LanguageName"
    /// holds the language's display name; blank lines and lines starting with '#' are skipped.
    /// </summary>
    internal abstract class LanguageDataProviderBase
    {
        private const string FileExtension = ".txt";

        public string LanguagePath { get; set; }

        protected Dictionary<string, string> GetLanguageDataFromLanguagePath(string language)
        {
            var data = new Dictionary<string, string>();
            string file = Path.Combine(LanguagePath ?? string.Empty, language + FileExtension);
            if (!File.Exists(file))
            {
                return data;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int separator = line.IndexOf('=');
                if (separator <= 0 || line.StartsWith("#"))
                {
                    continue;
                }
                data[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
            return data;
        }

        protected List<LanguageViewModel> GetAvailableLanguagesFromFiles()
        {
            if (LanguagePath == null || !Directory.Exists(LanguagePath))
            {
                return new List<LanguageViewModel>();
            }
            return Directory.GetFiles(LanguagePath, "*" + FileExtension)
                .Select(Path.GetFileNameWithoutExtension)
                .OrderBy(code => code, StringComparer.Ordinal)
                .Select(code => new LanguageViewModel
                {
                    Code = code,
                    DisplayName = GetLanguageDataFromLanguagePath(code).TryGetValue("LanguageName", out string name) ? name : code
                })
                .ToList();
        }
    }
}
