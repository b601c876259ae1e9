/*
 * Describes a module and treats its UniqueID and Version pair as its identity, so contexts can be
 * compared and used as hash keys.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class ModuleContext : IEquatable<ModuleContext>
    {
        #region Properties

        public string UniqueID { get; set; }

        public string Version { get; set; }

        public string DisplayVersion { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string FilePath { get; set; }

        public bool IsValid { get; set; }

        #endregion Properties

        #region Lifecycle

        /// <summary>
        /// Name, Description and FilePath stay null here.
        /// </summary>
        public ModuleContext()
        {
            UniqueID = String.Empty;
            Version = String.Empty;
            DisplayVersion = String.Empty;
        }

        #endregion Lifecycle

        #region Object overrides

        public override int GetHashCode()
        {
            // FNV-style hash: start from the offset basis, then for each identity field multiply
            // by the prime and XOR in that field's hash, with overflow wrapping.
            int hash = unchecked((int)2166136261);

            unchecked
            {
                hash = (hash * 16777619) ^ UniqueID.GetHashCode();
                hash = (hash * 16777619) ^ Version.GetHashCode();
            }

            return hash;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ModuleContext);
        }

        /// <summary>
        /// Name, Description, FilePath and IsValid are ignored; a context with an empty UniqueID
        /// equals nothing, not even itself.
        /// </summary>
        public bool Equals(ModuleContext obj)
        {
            bool _result = (null != obj)
                && (!String.IsNullOrEmpty(obj.UniqueID))
                && (obj.UniqueID.Equals(UniqueID))
                && (obj.Version.Equals(Version));

            return _result;
        }

        public override string ToString()
        {
            // Name "Probe" with Version "1.2" gives "Probe v.1.2".
            return String.Format("{0} v.{1}", Name, Version);
        }

        #endregion Object overrides
    }
}
