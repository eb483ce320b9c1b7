/*
 * Declares lookup of one language's data as a string-to-string dictionary, plus the list of
 * available languages.
 */
using System.Collections.Generic;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    internal interface ILanguageDataProvider
    {
        Dictionary<string, string> GetLanguageData(string language);
        List<LanguageViewModel> GetAvailableLanguages();
    }
}
