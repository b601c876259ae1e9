/*
 * A serializable pairing of a modifier with a pendant control, where IsAvailable shows whether a
 * real control is assigned (anything other than None). Changing Button notifies both Button and
 * IsAvailable. DeepClone copies both values into a new mapping with no event subscribers.
 */
using System;
using System.ComponentModel;
using Common.Helpers;
using Common.Cloneable;

namespace Plugins.Pendant.Models
{
    [Serializable]
    public class ModifierMapping : INotifyPropertyChanged, IDeepCloneable<ModifierMapping>
    {
        #region Members

        private PendantControl _button;

        #endregion

        #region Properties

        /// <summary>
        /// Derived from _button on each read, so its notification must be raised wherever the
        /// button changes.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return !_button.Equals(PendantControl.None);
            }
        }

        public PendantControl Button 
        {
            get
            {
                return _button;
            }
            set
            {
                // Assigning the current control returns early, so nothing is raised.
                if (_button == value)
                    return;

                _button = value;

                RaisePropertyChanged("Button");
                // IsAvailable has no setter of its own, so its change is announced here.
                RaisePropertyChanged("IsAvailable");
            }
        }
        /// <summary>
        /// An auto-property whose setter raises no notification.
        /// </summary>
        public ModifierButtons Modifier { get; set; }

        #endregion

        public ModifierMapping(ModifierButtons mod, PendantControl button)
        {
            Modifier = mod;
            _button = button;
        }

        /// <summary>
        /// A new object starts with no subscribers, so listeners on the source are not carried
        /// over.
        /// </summary>
        private ModifierMapping(ModifierMapping obj)
        {
            Modifier = obj.Modifier;
            _button = obj._button;
        }

        #region IDeepCloneable implementation

        public ModifierMapping DeepClone()
        {
            return new ModifierMapping(this);
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// The event's backing field is excluded from serialization, so subscribers are not written
        /// out with the mapping.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(String property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
