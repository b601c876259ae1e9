/*
 * Event data that records which parts of the settings changed: the data, the language and the
 * distance units.
 */
using System;

namespace Ui.Models
{
    public class SettingsUpdatedEventArgs : EventArgs
    {
        public SettingsUpdatedEventArgs(bool dataUpdated, bool languageUpdated, bool distanceUnitsUpdated)
        {
            DataUpdated = dataUpdated;
            LanguageUpdated = languageUpdated;
            DistanceUnitsUpdated = distanceUnitsUpdated;
        }

        /// <summary>
        /// These properties have public setters, so any handler can change them after the event is
        /// raised.
        /// </summary>
        public bool DataUpdated { get; set; }
        public bool LanguageUpdated { get; set; }
        public bool DistanceUnitsUpdated { get; set; }
    }
}
