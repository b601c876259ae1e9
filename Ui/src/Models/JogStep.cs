/*
 * Represents one jog step as an id and a numeric distance, where a value within a small tolerance
 * of zero means continuous jogging. Assigning Value notifies listeners of Value, FormattedValue
 * and IsContinuous together, because both derived properties are computed from it. Assigning
 * IsContinuous goes through Value, so the same three notifications fire.
 */
using System;
using System.Linq;
using Common.Helpers.Methods;
using System.ComponentModel;
using Common.Constants;

namespace Ui.Models
{
    public class JogStep : INotifyPropertyChanged
    {
        #region Event Region
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Fields
        private int _id;
        private double _value;

        // a private filed that is used for formatted text value
        private string _formattedValue;
        #endregion

        #region Constructor
        public JogStep(int id, double value)
        {
            this._id = id;
            this._value = value;
        }

        public JogStep(int id)
        {
            this._id = id;
            this._value = 0.0;
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                PropertyChanged.Raise(this, "Id");
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                PropertyChanged.Raise(this, "Value");
                PropertyChanged.Raise(this, "FormattedValue");
                PropertyChanged.Raise(this, "IsContinuous");
            }
        }

        public bool IsContinuous
        {
            get { return Math.Abs(_value) < CommonSharedConstants.DoubleValueDifference; }
            set 
            { 
                // Clearing the flag always replaces Value with the first predefined jog rate, even
                // if Value was already non-zero.
                Value = value ? 0.0 : Constants.PMConstants.PredefinedJogRates.First().Value; 
            }
        }

        public string FormattedValue
        {
            // Text set explicitly takes precedence over Value, even after Value later changes.
            // Otherwise Value is shown with at most three decimals, so 2.0 shows as 2.
            get { return _formattedValue ?? _value.ToString("0.###"); }
            set 
            { 
                _formattedValue = value;
                PropertyChanged.Raise(this, "FormattedValue");
            }
        }
        #endregion


    }
}
