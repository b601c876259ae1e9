using System;
using System.Collections.Generic;
using System.Windows;
using Common.Models;

namespace Common.Resources
{
    /// <summary>
    /// Merges resource dictionaries into the application resources.
    /// </summary>
    public class ResourceManager
    {
        private static readonly Lazy<ResourceManager> LazyInstance = new Lazy<ResourceManager>(() => new ResourceManager());
        private readonly Dictionary<string, ResourceDictionary> _keyedDictionaries = new Dictionary<string, ResourceDictionary>();

        private ResourceManager()
        {
        }

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static ResourceManager Instance => LazyInstance.Value;

        /// <summary>
        /// Merges resource dictionaries into the application resources, in list order, so that a
        /// later dictionary can use the keys of an earlier one.
        /// </summary>
        /// <param name="resources">The dictionaries.</param>
        public void MergeToApplicationResources(List<ResourceInfo> resources)
        {
            foreach (var resource in resources)
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = resource.Source });
            }
        }

        /// <summary>
        /// Merges a resource dictionary into the application resources under a key, replacing the
        /// dictionary merged earlier under the same key.
        /// </summary>
        /// <param name="source">The location of the dictionary.</param>
        /// <param name="key">The key.</param>
        public void MergeToApplicationResources(Uri source, string key)
        {
            var merged = Application.Current.Resources.MergedDictionaries;
            if (_keyedDictionaries.TryGetValue(key, out var previous))
            {
                merged.Remove(previous);
            }

            var dictionary = new ResourceDictionary { Source = source };
            _keyedDictionaries[key] = dictionary;
            merged.Add(dictionary);
        }
    }
}
