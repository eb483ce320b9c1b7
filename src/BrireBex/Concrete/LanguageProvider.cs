/*
 * Serves translations from one shared instance. Each language's word table is loaded from the data
 * provider the first time it is asked for, then cached until ReloadLanguageData clears the cache.
 * Setting CurrentLanguage informs every registered listener, and a lookup of a key that is missing
 * falls back to the key itself.
 */
using System.Collections.Generic;
using System.Globalization;
using BrireBex.Abstract;
using BrireBex.ViewModels;

namespace BrireBex.Concrete
{
    /// <summary>
    /// The one language provider of the process: every caller of GetInstance shares it, and so
    /// shares the current language.
    /// </summary>
    internal class LanguageProvider : ILanguageProvider
    {
        /// <summary>
        /// Set by the first GetInstance call and never replaced after that.
        /// </summary>
        private static LanguageProvider _instance;

        private readonly ILanguageDataProvider _dataProvider;
        /// <summary>
        /// Cache keyed by language code. Once loaded, a table stays here until ReloadLanguageData
        /// runs, even if the provider returned it empty.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _languageData = new Dictionary<string, Dictionary<string, string>>();
        private readonly List<ILanguageChangedEventListener> _listeners = new List<ILanguageChangedEventListener>();
        /// <summary>
        /// CurrentLocale resolves this through CultureInfo.GetCultureInfo, so the value must be a
        /// culture name .NET recognises.
        /// </summary>
        private string _currentLanguage = "en";

        private LanguageProvider(ILanguageDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// The data provider only takes effect on the first call, which creates the instance.
        /// </summary>
        public static ILanguageProvider GetInstance(ILanguageDataProvider dataProvider)
        {
            if (_instance == null)
            {
                _instance = new LanguageProvider(dataProvider);
            }
            return _instance;
        }

        public string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                _currentLanguage = value;
                // The loop runs over a copy of the listeners, so a listener that adds or removes
                // listeners in InformLanguageChanged does not disturb it. Listeners are informed
                // even when the new value equals the old one.
                foreach (var listener in _listeners.ToArray())
                {
                    listener.InformLanguageChanged();
                }
            }
        }

        public string CurrentLocale => CultureInfo.GetCultureInfo(_currentLanguage).Name;

        public void AddListener(ILanguageChangedEventListener listener)
        {
            // A listener is registered at most once, so it is informed once per change.
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        public void RemoveListener(ILanguageChangedEventListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>
        /// A key the language does not hold comes back as the key itself.
        /// </summary>
        public string GetTranslatedWord(string language, string key)
        {
            if (key == null)
            {
                return null;
            }
            // The first lookup in a language loads and caches that language's whole table. For
            // example, GetTranslatedWord("de", "Save") loads "de" once and returns "Save" if that
            // table has no such key.
            if (!_languageData.TryGetValue(language, out var words))
            {
                words = _dataProvider.GetLanguageData(language);
                _languageData[language] = words;
            }
            return words.TryGetValue(key, out string word) ? word : key;
        }

        public string GetTranslatedText(string language, string text)
        {
            return GetTranslatedWord(language, text);
        }

        public string GetTranslatedText(string language, string text, bool forCSV)
        {
            return GetTranslatedWord(language, text);
        }

        public List<LanguageViewModel> GetAvailableLanguages()
        {
            return _dataProvider.GetAvailableLanguages();
        }

        public void ReloadLanguageData()
        {
            _languageData.Clear();
        }
    }
}
