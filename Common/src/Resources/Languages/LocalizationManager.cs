using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using Common.EventArgs;
using Common.Helpers.Methods;

namespace Common.Resources.Languages
{
    /// <summary>
    /// Loads the language dictionaries of the current culture into the application resources and
    /// looks up translated strings.
    /// </summary>
    public class LocalizationManager
    {
        private const string FallbackLanguage = "en";
        private readonly List<string> _templates;
        private readonly List<ResourceDictionary> _languageDictionaries = new List<ResourceDictionary>();

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationManager"/> class with the client's dictionaries.
        /// </summary>
        /// <param name="configManager">The language configuration of the client.</param>
        public LocalizationManager(LanguageConfigManager configManager)
            : this(configManager.GetLanguageTemplates)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationManager"/> class.
        /// </summary>
        /// <param name="templatesProvider">Gives the pack URI templates of the language dictionaries; {0} is the two-letter language name.</param>
        public LocalizationManager(Func<List<string>> templatesProvider)
        {
            _templates = new List<string>(templatesProvider());
            CurrentCulture = CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// Occurs when the application culture is changed.
        /// </summary>
        public event EventHandler<EventArgs<CultureInfo>> LanguageChanged;

        /// <summary>
        /// Gets the application culture.
        /// </summary>
        public CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// Sets the application culture and replaces the language dictionaries with those of its
        /// language; a dictionary missing for that language is taken in English.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public void SetApplicationCulture(CultureInfo culture)
        {
            CurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            HelperMethods.RunInDispatcherThread(() =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;

                var merged = Application.Current.Resources.MergedDictionaries;
                foreach (var dictionary in _languageDictionaries)
                {
                    merged.Remove(dictionary);
                }

                _languageDictionaries.Clear();
                foreach (var template in _templates)
                {
                    MergeTemplate(template);
                }
            });

            LanguageChanged.Raise(this, new EventArgs<CultureInfo>(culture));
        }

        /// <summary>
        /// Adds language dictionaries and loads them for the current culture.
        /// </summary>
        /// <param name="templates">The pack URI templates; {0} is the two-letter language name.</param>
        public void MergeResources(List<string> templates)
        {
            _templates.AddRange(templates);
            HelperMethods.RunInDispatcherThread(() =>
            {
                foreach (var template in templates)
                {
                    MergeTemplate(template);
                }
            });
        }

        /// <summary>
        /// Merges a dictionary of translations under a key, replacing the one merged earlier under the same key.
        /// </summary>
        /// <param name="source">The location of the dictionary.</param>
        /// <param name="key">The key.</param>
        public void MergeResources(Uri source, string key)
        {
            HelperMethods.RunInDispatcherThread(() => ResourceManager.Instance.MergeToApplicationResources(source, key));
        }

        /// <summary>
        /// Gets a translated string.
        /// </summary>
        /// <param name="key">The resource key.</param>
        /// <returns>The string, or the key when there is no such string.</returns>
        public string GetString(string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? key;
        }

        /// <summary>
        /// Gets a translated text by its path, e.g. "Common/Dialog/Error", which is its resource key.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The text, or the path when there is no such text.</returns>
        public string GetText(string path)
        {
            return GetString(path);
        }

        private void MergeTemplate(string template)
        {
            var dictionary = LoadDictionary(string.Format(CultureInfo.InvariantCulture, template, CurrentCulture.TwoLetterISOLanguageName))
                             ?? LoadDictionary(string.Format(CultureInfo.InvariantCulture, template, FallbackLanguage));
            if (dictionary == null)
            {
                return;
            }

            _languageDictionaries.Add(dictionary);
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
        }

        private static ResourceDictionary LoadDictionary(string source)
        {
            try
            {
                return new ResourceDictionary { Source = new Uri(source, UriKind.RelativeOrAbsolute) };
            }
            catch (IOException)
            {
                // The part has no dictionary for this language.
                return null;
            }
        }
    }
}
