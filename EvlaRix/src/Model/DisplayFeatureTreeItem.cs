/*
 * Holds one feature or category row of a bindable tree, with its name, description, state, expiry,
 * trial and license flags. Each setter checks the stored value and raises PropertyChanged through
 * OnPropertyChanged only on a real change, so WPF bindings refresh without redundant events.
 * Identity rests on the integer code alone: Equals, GetHashCode and both operators compare it, so
 * two items with the same code but different names count as equal. The trial period is stored as a
 * TimeSpan but exposed only as localized text built by TimeSpanToReadableString.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace EvlaRix.Model
{
    public class DisplayFeatureTreeItem : INotifyPropertyChanged, IEquatable<DisplayFeatureTreeItem>
    {
        /// <summary>
        /// Assigned only in the constructor and used for equality and hashing, so an item's hash
        /// stays stable while it sits in a set or dictionary.
        /// </summary>
        private readonly int _code;
        private string _name; 
        private string _desc;
        private FeatureState _state;
        private DateTime _timeToComplete;
        private TimeSpan _availableTrialPeriod;
        private bool _trialIsAvailable;
        private bool _trialIsActiveNow;
        private bool _isCategory;
        private bool _licenseApplied;
        private bool _isPerpetualLicense;
        private bool _isPassiveActive;

        public bool IsPerpetualLicense
        {
            get { return _isPerpetualLicense; }
        }
        /// <summary>
        /// Casts the raw code with no range check, so a code with no matching LicenseCode member
        /// comes back as an unnamed numeric value.
        /// </summary>
        public LicenseCode FeatureCode
        {
            get { return (LicenseCode)_code; }
        }
        public bool IsCategory 
        {
            get { return _isCategory; }
            set
            {
                if (_isCategory == value) return;
                _isCategory = value;
                OnPropertyChanged("IsCategory");
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        public string Desc
        {
            get { return _desc; }
            set
            {
                if (string.Equals(_desc, value)) return;
                _desc = value;
                OnPropertyChanged("Desc");
            }
        }
        public FeatureState State
        {
            get { return _state; }
            set
            {
                if (_state == value) return;
                _state = value;
                OnPropertyChanged("State");
            }
        }
        public DateTime TimeToComplete
        {
            // Returns the stored value converted to local time; a value of Unspecified kind is
            // treated as UTC by ToLocalTime.
            get { return _timeToComplete.ToLocalTime(); }
            internal set
            {
                // Recomputed and announced on every assignment, before the change check, so
                // listeners hear IsPerpetualLicense even when the date is unchanged; the default
                // DateTime marks a license with no end date.
                _isPerpetualLicense = value == default(DateTime);
                OnPropertyChanged("IsPerpetualLicense");

                // Compares against the raw stored value, not the local time the getter returns.
                if (_timeToComplete == value) return;
                _timeToComplete = value;
                OnPropertyChanged("TimeToComplete");
            }
        }
        /// <summary>
        /// Has no setter; SetAvailableTrialPeriod raises the change notification under this
        /// property's name.
        /// </summary>
        public string AvailableTrialPeriod
        {
            get { return TimeSpanToReadableString(_availableTrialPeriod); }
        }
        public bool TrialIsAvailable
        {
            get { return _trialIsAvailable; }
            internal set
            {
                if (_trialIsAvailable == value) return;
                _trialIsAvailable = value;
                OnPropertyChanged("TrialIsAvailable");
            }
        }
        public bool TrialIsActiveNow
        {
            get { return _trialIsActiveNow; }
            internal set
            {
                if (_trialIsActiveNow == value) return; 
                _trialIsActiveNow = value; 
                OnPropertyChanged("TrialIsActiveNow");
            }
        }
        public bool LicenseApplied
        {
            get { return _licenseApplied; }
            internal set
            {
                if (_licenseApplied == value) return;
                _licenseApplied = value;
                OnPropertyChanged("LicenseApplied");
            }
        }
        public bool IsPassiveActive
        {
            get { return _isPassiveActive; }
            set
            {
                if (_isPassiveActive == value) return;
                _isPassiveActive = value;
                OnPropertyChanged("IsPassiveActive");
            }
        }
         
        public DisplayFeatureTreeItem(int code, string name, string desc)
        {
            _code = code;
            _name = name;
            _desc = desc;
        }
        public void SetAvailableTrialPeriod(TimeSpan trialPeriod)
        {
            if (_availableTrialPeriod == trialPeriod) return;
            _availableTrialPeriod = trialPeriod;
            OnPropertyChanged("AvailableTrialPeriod");
        }
        public static string TimeSpanToReadableString(TimeSpan span)
        {
            // FindResource throws if the key is missing, so this needs a running WPF Application
            // that defines both string resources.
            var daysName = Application.Current.FindResource("StrDateFormatDays");
            var secondsName = Application.Current.FindResource("StrDateFormatSeconds");
            // For 1 day, 2 h, 3 min and 4 s this gives "1 <days> 02:03:04"; for 5 min 7 s it gives
            // "00:05:07", since the day part is dropped when there are no whole days.
            var formatted = string.Format("{0}{1:00}:{2:00}:{3:00}",
                span.Duration().Days > 0 ? string.Format("{0:0} " + (string)daysName + " ", span.Days) : string.Empty,
                span.Hours,
                span.Minutes,
                span.Seconds);

            if (string.IsNullOrEmpty(formatted))
            {
                formatted = string.Format("0 {0}", (string)secondsName);
            }

            return formatted;
        }
        #region -IEquatable-
        public bool Equals(DisplayFeatureTreeItem other)
        {
            // Here == resolves to the overloaded operator, which goes through object.Equals and
            // returns true for a null argument without recursing back into this method.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return _code == other._code; 
        }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a derived instance never equals a base instance
            // with the same code.
            if (obj.GetType() != GetType()) return false;
            return Equals((DisplayFeatureTreeItem) obj);
        }
        public override int GetHashCode()
        {
            // Uses the code itself, matching Equals so equal items always share a hash.
            return _code;
        }
        public static bool operator ==(DisplayFeatureTreeItem left, DisplayFeatureTreeItem right)
        {
            // The static object.Equals handles null on either side before calling the virtual
            // Equals, so two nulls compare equal.
            return Equals(left, right);
        }
        public static bool operator !=(DisplayFeatureTreeItem left, DisplayFeatureTreeItem right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region -Property Changed-
        public event PropertyChangedEventHandler PropertyChanged;
         
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
