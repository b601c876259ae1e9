/*
 * Holds a distance-unit value together with the text shown for it. It raises PropertyChanged
 * whenever either property is reassigned, so views bound to it can refresh.
 */
using System;
using System.Resources;
using Common.Helpers.Methods;
using System.ComponentModel;
using Common.Collections;

namespace Ui.Models
{
    public class DistanceUnitsModel : INotifyPropertyChanged
    {
        #region Event Region
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Fields

        private DistanceUnits _units;
        private String _displayName;

        #endregion

        #region Constructor

        /// <summary>
        /// Assigns the fields directly, so no change notification is raised while the object is
        /// being built.
        /// </summary>
        public DistanceUnitsModel(DistanceUnits units, String displayName)
        {
            _units = units;
            _displayName = displayName;
        }

        #endregion

        #region Properties

        public DistanceUnits Units
        {
            get { return _units; }
            set
            {
                _units = value;
                // Notifies on every assignment, including one that stores the same value again.
                PropertyChanged.Raise(this, "Units");
            }
        }

        public String DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                PropertyChanged.Raise(this, "DisplayName");
            }
        }

        #endregion
    }
}
