using Common.Cloneable;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Shared.Models;

namespace Ui.Models
{
    /// <summary>
    /// Settings defined by the PrintMINT application to be persisted.
    /// </summary>
    public class InputSettings : IDeepCloneable<InputSettings>, INotifyPropertyChanged
    {
        Dictionary<CompositeID, KeyboardShortcutInfo> shortcuts;
        private bool areChanged;

        /// <summary>
        /// At minimum we keep track of whether any settings have changed between save events by default.
        /// </summary>
        public bool AreChanged
        {
            get
            {
                return areChanged;
            }
            set
            {
                areChanged = value;
            }
        }
        public Dictionary<CompositeID, KeyboardShortcutInfo> Shortcuts
        {
            get
            {
                return shortcuts;
            }
            set
            {
                // This compares dictionary references, not contents, so editing entries in the
                // current dictionary neither sets AreChanged nor raises a notification.
                if (shortcuts != value)
                {
                    shortcuts = value;
                    AreChanged = true;
                    RaisePropertyChanged("Shortcuts");
                }
            }
        }
        #region Constructors
        public InputSettings()
        {
            shortcuts = new Dictionary<CompositeID, KeyboardShortcutInfo>();
        }
        private InputSettings(InputSettings obj)
        {
            // The copy gets a new dictionary with its own shortcut entries; the keys and the
            // gestures, which do not change, are shared. AreChanged and event subscribers are not
            // carried over, so a clone starts unchanged.
            shortcuts = obj.shortcuts.ToDictionary(p => p.Key, p => new KeyboardShortcutInfo(p.Value.Gesture, p.Value.ModuleRequired));
        }
        #endregion constructors

        public InputSettings DeepClone()
        {
            return new InputSettings(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string p)
        {
            // Reading PropertyChanged and then calling it can race with a handler being removed
            // between the check and the call.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(p));
        }
    }
}
