/*
 * Keeps the last known pendant device and, for each module type, an integer for the profile last
 * used. The default constructor sets an empty device and an empty map. DeepClone clones the
 * device, which drops its handle, and copies every map entry into a new dictionary, so changes to
 * the copy never reach the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.Cloneable;
using Shared.Enumerations;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// Encapsulates settings related to the system, such as last known device, which profiles were last used, etc...
    /// </summary>
    public class SystemSettings : IDeepCloneable<SystemSettings>
    {
        #region Members

        private PendantDevice _lastKnownDevice;
        /// <summary>
        /// One integer per module type, holding the last used profile for that module.
        /// </summary>
        private Dictionary<ModuleType, int> _lastUsedProfiles;

        #endregion

        #region Properties

        public Dictionary<ModuleType, int> LastUsedProfiles
        {
            get
            {
                return _lastUsedProfiles;
            }
            set
            {
                // The setter accepts null, but the copy constructor needs this dictionary to be
                // non-null.
                _lastUsedProfiles = value;
            }
        }

        public PendantDevice LastKnownDevice
        {
            get
            {
                return _lastKnownDevice;
            }
            set
            {
                _lastKnownDevice = value;
            }
        }

        #endregion

        #region IDeepClonable implementation

        /// <summary>
        /// Default constructor required for XmlSerializer(),
        /// Initializes objects to default values
        /// </summary>
        public SystemSettings()
        {
            // Both fields start non-null, which the copy constructor relies on when it reads them.
            _lastKnownDevice = new PendantDevice();
            _lastUsedProfiles = new Dictionary<ModuleType, int>();
        }

        private SystemSettings(SystemSettings obj)
        {
            // Goes through PendantDevice.DeepClone, so the copy has no device handle.
            _lastKnownDevice = obj._lastKnownDevice.DeepClone();
            _lastUsedProfiles = new Dictionary<ModuleType, int>();

            // Each entry is added to a new dictionary, so later changes to either map do not reach
            // the other.
            foreach (KeyValuePair<ModuleType, int> pair in obj._lastUsedProfiles)
            {
                _lastUsedProfiles.Add(pair.Key, pair.Value);
            }

            RaisePropertyChanged(String.Empty);
        }

        public SystemSettings DeepClone()
        {
            return new SystemSettings(this);
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Raised by RaisePropertyChanged below; no property setter in this class calls it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
