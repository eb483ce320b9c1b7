/*
 * Declares language services: a settable current language, a read-only locale, and word or text
 * translation keyed by language name. ILanguageChangedEventListener is the callback type that
 * AddListener and RemoveListener accept.
 */
using System.Collections.Generic;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    public interface ILanguageChangedEventListener
    {
        void InformLanguageChanged();
    }

    public interface ILanguageProvider
    {
        string CurrentLanguage { get; set; }

        string CurrentLocale { get; }

        void AddListener(ILanguageChangedEventListener listener);

        void RemoveListener(ILanguageChangedEventListener listener);

        string GetTranslatedWord(string language, string key);
        string GetTranslatedText(string language, string text);
        /// <summary>
        /// This overload adds a forCSV flag to the two-argument text translation.
        /// </summary>
        string GetTranslatedText(string language, string text, bool forCSV);

        List<LanguageViewModel> GetAvailableLanguages();

        void ReloadLanguageData();
    }
}
