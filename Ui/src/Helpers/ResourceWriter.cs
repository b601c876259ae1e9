/*
 * Holds two tooling routines for resource dictionaries. One lists, in a text file, keys derived
 * from RMap's properties that the running application cannot resolve to strings. The other
 * compares pairs of resource dictionaries loaded from URIs and writes the keys found on only one
 * side into a .resx file.
 */
using MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;

namespace Ui.Helpers
{
    public static class ResourceWriter
    {
        /// <summary>
        /// filePath must be a string at run time; the casts below throw otherwise.
        /// </summary>
        internal static void WriteMissingResources(object filePath)
        {
            var properties = typeof(RMap).GetProperties(BindingFlags.Static | BindingFlags.Public);
            List<string> enLines = new List<string>();
            List<string> plLines = new List<string>();
            foreach (var item in properties)
            {
                // Each property name loses its last two characters before being placed into the
                // two key formats. A name of length 7 keeps its first 5 characters, and any name
                // must be at least two characters long.
                string name = item.Name.Substring(0, item.Name.Length - 2);
                string enKey = string.Format(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187096), name);
                object enValue = Application.Current.TryFindResource(enKey);
                // A key is recorded when its resource is missing (null) or resolves to something
                // other than a string.
                if (!(enValue is string))
                    enLines.Add(string.Format(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187116), enKey));
                string plKey = string.Format(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187186), name);
                object plValue = Application.Current.TryFindResource(plKey);
                if (!(plValue is string))
                    plLines.Add(string.Format(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187116), plKey));
            }
            // The blank entry separates the enLines block from the plLines block in the output.
            enLines.Add("");
            // WriteAllLines replaces any existing file, and AppendAllLines then adds plLines after
            // it. Both writes must run in this order.
            File.WriteAllLines((string)filePath, enLines, Encoding.UTF8);
            File.AppendAllLines((string)filePath, plLines, Encoding.UTF8);
        }

        /// <summary>
        /// Each dictionary key and value are absolute URIs of two resource dictionaries to compare.
        /// One .resx file is produced per pair.
        /// </summary>
        public static void FindDifference(Dictionary<string, string> pairs)
        {
            foreach (KeyValuePair<string, string> kvp in pairs)
            {
                ResourceDictionary res1 = new ResourceDictionary();
                ResourceDictionary res2 = new ResourceDictionary();

                // Setting Source loads the dictionary from that URI, so an unreachable URI throws
                // here.
                res1.Source = new Uri(kvp.Key, UriKind.Absolute);
                res2.Source = new Uri(kvp.Value, UriKind.Absolute);
                // Both names are built by removing the same four substrings from the URI paths and
                // trimming the result. The output file name is then formatted from the two names.
                string fileName = res1.Source.AbsolutePath.Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187202), "").Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187252), "").Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(66922), "").Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187314), "").Trim();
                string path = res2.Source.AbsolutePath.Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187202), "").Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187252), "").Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(66922), "").Replace(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187314), "").Trim();

                // The using block disposes the ResXResourceWriter, which is what writes the
                // collected resources to disk.
                using (var writer = new ResXResourceWriter(string.Format(OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(187328), fileName, path)))
                {
                    // The two loops write the symmetric difference: keys present in only one
                    // dictionary. A key cannot be added twice, since each loop takes only keys the
                    // other side lacks. Values must be strings or the cast throws.
                    foreach (var key in res1.Keys)
                    {
                        if (!res2.Contains(key))
                        {
                            string name = key.ToString();
                            string value = (string)res1[key];
                            writer.AddResource(name, value);
                        }
                    }

                    foreach (var key in res2.Keys)
                    {
                        if (!res1.Contains(key))
                        {
                            string name = key.ToString();
                            string value = (string)res2[key];
                            writer.AddResource(name, value);
                        }
                    }
                }
            }
        }
    }
}
