/*
 * Resolves assembly-load requests for libraries packed into this assembly as manifest resources.
 * Attach hooks the current AppDomain's AssemblyResolve event to ResolveAssembly. ResolveAssembly
 * first returns a matching assembly that is already loaded. Otherwise it looks up the lowercased,
 * culture-prefixed name in the static resource maps, reads the resource (inflating it when the
 * resource name ends in .zip), and loads it, with its symbols if a symbol resource is mapped.
 * Names that fail are remembered in nullCache, so later requests for them return null at once.
 */
#pragma warning disable 1591
// ReSharper disable InconsistentNaming
// ReSharper disable CheckNamespace

namespace Costura
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;

    internal static class AssemblyLoader
    {
        /// <summary>
        /// Requested full names that resolved to nothing; a hit makes ResolveAssembly return null
        /// without searching again. Keys are the raw names passed in, not the lowercased map keys.
        /// </summary>
        private static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();

        /// <summary>
        /// Map lowercased simple names, prefixed with the culture name for satellite assemblies, to
        /// the manifest resource names of the embedded assembly and symbol files.
        /// </summary>
        private static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();
        
        /// <summary>
        /// Only names added here can be loaded from resources. Culture keys keep the culture's
        /// casing, as in zh-Hans, because ReadFromEmbeddedResources prefixes the culture name
        /// without lowercasing it.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("common", "costura.common.dll");
            symbolNames.Add("common", "costura.common.pdb");
            assemblyNames.Add("de.system.windows.interactivity.resources", "costura.de.system.windows.interactivity.resources.dll");
            assemblyNames.Add("en.system.windows.interactivity.resources", "costura.en.system.windows.interactivity.resources.dll");
            assemblyNames.Add("es.system.windows.interactivity.resources", "costura.es.system.windows.interactivity.resources.dll");
            assemblyNames.Add("fr.system.windows.interactivity.resources", "costura.fr.system.windows.interactivity.resources.dll");
            assemblyNames.Add("galasoft.mvvmlight", "costura.galasoft.mvvmlight.dll");
            assemblyNames.Add("galasoft.mvvmlight.extras", "costura.galasoft.mvvmlight.extras.dll");
            symbolNames.Add("galasoft.mvvmlight.extras", "costura.galasoft.mvvmlight.extras.pdb");
            symbolNames.Add("galasoft.mvvmlight", "costura.galasoft.mvvmlight.pdb");
            assemblyNames.Add("it.system.windows.interactivity.resources", "costura.it.system.windows.interactivity.resources.dll");
            assemblyNames.Add("ja.system.windows.interactivity.resources", "costura.ja.system.windows.interactivity.resources.dll");
            assemblyNames.Add("ko.system.windows.interactivity.resources", "costura.ko.system.windows.interactivity.resources.dll");
            assemblyNames.Add("microsoft.practices.servicelocation", "costura.microsoft.practices.servicelocation.dll");
            symbolNames.Add("microsoft.practices.servicelocation", "costura.microsoft.practices.servicelocation.pdb");
            assemblyNames.Add("nlog", "costura.nlog.dll");
            assemblyNames.Add("system.windows.controls.input.toolkit", "costura.system.windows.controls.input.toolkit.dll");
            assemblyNames.Add("system.windows.interactivity", "costura.system.windows.interactivity.dll");
            assemblyNames.Add("wpftoolkit", "costura.wpftoolkit.dll");
            assemblyNames.Add("zh-Hans.system.windows.interactivity.resources", "costura.zh-Hans.system.windows.interactivity.resources.dll");
            assemblyNames.Add("zh-Hant.system.windows.interactivity.resources", "costura.zh-Hant.system.windows.interactivity.resources.dll");
        }

        /// <summary>
        /// A null culture becomes an empty string, so it compares equal to the invariant culture,
        /// whose Name is empty.
        /// </summary>
        private static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Scans assemblies already loaded in the domain, matching simple name and culture name
        /// case-insensitively; version and public key token are not compared, so any loaded version
        /// satisfies the request.
        /// </summary>
        private static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies in 81920-byte chunks until Read returns 0 at the end of the source.
        /// </summary>
        private static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int count;
            while ((count = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, count);
            }
        }

        private static Stream LoadStream(string fullname)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();

            // Resources named .zip hold deflate data. It is inflated fully into memory and rewound
            // to 0, so callers read from the start and can use Length after the resource streams
            // are disposed.
            if (fullname.EndsWith(".zip"))
            {
                using (var stream = executingAssembly.GetManifestResourceStream(fullname))
                using (var compressStream = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(compressStream, memStream);
                    memStream.Position = 0;

                    return memStream;
                }
            }
            return executingAssembly.GetManifestResourceStream(fullname);
        }

        /// <summary>
        /// Returns null when the name has no mapping, which callers treat as not embedded.
        /// </summary>
        private static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }
            
            return null;
        }

        /// <summary>
        /// Sizes the buffer from Length, so the stream must report its length.
        /// </summary>
        private static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Example: a request for System.Windows.Interactivity.resources with culture de gives the
        /// key de.system.windows.interactivity.resources, while the neutral culture gives
        /// system.windows.interactivity.resources.
        /// </summary>
        private static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = string.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, assemblyName);
            }

            byte[] assemblyData;
            // The bytes are copied out before the stream is disposed; no mapping returns null, so
            // ResolveAssembly can cache the miss.
            using (var assemblyStream = LoadStream(assemblyNames, assemblyName))
            {
                if (assemblyStream == null)
                {
                    return null;
                }
                assemblyData = ReadStream(assemblyStream);
            }

            // Symbols are optional: with a mapped pdb resource the assembly is loaded together
            // with its symbols, otherwise from the bytes alone.
            using (var symbolsStream = LoadStream(symbolNames, assemblyName))
            {
                if (symbolsStream == null)
                {
                    return Assembly.Load(assemblyData);
                }
                var symbolsData = ReadStream(symbolsStream);
                return Assembly.Load(assemblyData, symbolsData);
            }
        }

        /// <summary>
        /// Lookup order is the miss cache, then loaded assemblies, then embedded resources; the
        /// first hit wins.
        /// </summary>
        public static Assembly ResolveAssembly(string assemblyName)
        {
            if (nullCache.ContainsKey(assemblyName))
            {
                return null;
            }

            var requestedAssemblyName = new AssemblyName(assemblyName);
            var assembly = ReadExistingAssembly(requestedAssemblyName);
            if (assembly != null)
            {
                return assembly;
            }

            assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);

            if (assembly == null)
            {
                // The miss is recorded only after both lookups fail; the ContainsKey check above
                // prevents a second Add of the same key.
                nullCache.Add(assemblyName, true);

                // A regular load by name is attempted only when the flags equal Retargetable
                // exactly, and its result is returned.
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }

            return assembly;
        }
        /// <summary>
        /// Must run before an embedded library is first needed, since those libraries load only
        /// through this handler; each call adds another handler.
        /// </summary>
        public static void Attach()
        {
            var currentDomain = AppDomain.CurrentDomain;

            // The event fires only after normal probing fails; e.Name is the full display name
            // requested.
            currentDomain.AssemblyResolve += (sender, e) => ResolveAssembly(e.Name);
        }
    }
}
// ReSharper restore InconsistentNaming
#pragma warning restore 1591
