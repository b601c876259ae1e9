/*
 * Merges language templates, themes and shared resources into the running application once,
 * through a single lazily created instance whose Load is guarded by a shared lock and a loaded
 * flag.
 */
using System;
using Common.Resources;
using GalaSoft.MvvmLight.Ioc;
using Common.Resources.Languages;
using EvlaRix.Resources;
using EvlaRix.Resources.Languages;
using Common.Themes;
using EvlaRix.Resources.Themes;
using System.Windows.Threading;

namespace EvlaRix
{
    public class Loader
    {
        #region Instance and Creation Implementation
        
        /// <summary>
        /// With Lazy&lt;T&gt;'s default thread-safe mode, the one Loader is built on first Instance
        /// access; the private constructor stops any other instance being made.
        /// </summary>
        static readonly Lazy<Loader> Lazy = new Lazy<Loader>(() => new Loader());
        
        public static Loader Instance => Lazy.Value;
        
        private Loader()
        {
            _loaded = false;
        }
        
        #endregion

        static readonly object Locker = new object();

        private bool _loaded;

        #region Load/Unload implementation

        public void Load()
        {
            lock (Locker)
            {
                // The flag is set only after all three merges succeed, so if one throws, a later
                // Load runs every merge again.
                if (_loaded)
                    return;

                // LocalizationManager and ThemeManager must already be registered in
                // SimpleIoc.Default before Load runs.
                var localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();

                localizationManager.MergeResources(LangTemplatesListBuilder.GetLanguageTemplates);

                var themeManager = SimpleIoc.Default.GetInstance<ThemeManager>();

                themeManager.MergeResources(ThemesListBuilder.GetThemes);

                ResourceManager.Instance.MergeToApplicationResources(ResourceListBuilder.GetResources);

                _loaded = true;
            }
        }

        #endregion
    }
}
