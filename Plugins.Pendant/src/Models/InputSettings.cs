/*
 * Holds the list of pendant profiles and an AreChanged flag that raises PropertyChanged only when
 * its value actually flips. DeepClone builds a new list of cloned profiles, so a settings copy can
 * be edited while the source stays intact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.Pendant.Abstract;
using Common.Cloneable;
using System.ComponentModel;
using Shared.Enumerations;

namespace Plugins.Pendant.Models
{
    public class InputSettings : IDeepCloneable<InputSettings>, INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Backing field for AreChanged; false on a new or cloned instance.
        /// </summary>
        private bool _areChanged;

        #endregion

        #region Properties

        public bool AreChanged 
        {
            get
            {
                return _areChanged;
            }
            set
            {
                if (_areChanged != value)
                {
                    _areChanged = value;
                    RaisePropertyChanged("AreChanged");
                }
            }
        }

        /// <summary>
        /// The public setter can replace the whole list, which raises no notification.
        /// </summary>
        public List<PendantProfile> Profiles { get; set; }

        #endregion

        #region IDeepCloneable

        public InputSettings()
        {
            // Starts with an empty list, so a new instance never has null Profiles.
            Profiles = new List<PendantProfile>();
        }

        /// <summary>
        /// AreChanged is not copied, so every clone starts with it false. The source's Profiles
        /// must be non-null, or Select throws.
        /// </summary>
        private InputSettings(InputSettings obj)
        {
            // The list and its profiles are new, so adding, removing or editing profiles on the
            // clone leaves the source unchanged.
            Profiles = new List<PendantProfile>(obj.Profiles.Select(x => x.DeepClone()));
            
            RaisePropertyChanged(String.Empty);
        }

        public InputSettings DeepClone()
        {
            return new InputSettings(this);
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
