using System;
using System.Collections.Generic;
using Shared.Abstract;

namespace Shared.Models
{
    /// <summary>
    /// What is known of one plug-in. Two contexts are equal when their UniqueID and Version
    /// match, both ignoring case.
    /// </summary>
    [Serializable]
    public class PluginContext : IPluginContext
    {
        public string UniqueID { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string UserFriendlyName { get; set; }
        public string Description { get; set; }
        public string UserFriendlyDescription { get; set; }
        public string FilePath { get; set; }
        public bool IsExecutable { get; set; }

        public bool Equals(IPluginContext other)
        {
            return other != null
                && string.Equals(UniqueID, other.UniqueID, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Version, other.Version, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IPluginContext);
        }

        public override int GetHashCode()
        {
            return (UniqueID == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(UniqueID)) * 397
                ^ (Version == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Version));
        }
    }

    /// <summary>
    /// The folder or file a plug-in search looks at and the plug-ins it found; it crosses into the
    /// search's AppDomain and back.
    /// </summary>
    [Serializable]
    public class PluginProxyContext
    {
        public string Path { get; set; }
        public List<IPluginContext> PluginsFound { get; set; }
    }
}
