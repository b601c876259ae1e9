/*
 * Holds the displayed state of one motor: its id and name, the axis it is mapped to, and on/off
 * flags for its home, low, middle and high limit, step, direction and enable signals. Every setter
 * except MotorId stores the new value and then calls OnPropertyChanged with a property name
 * fetched through GetString, so subscribers to PropertyChanged learn which property changed. The
 * constructor fills all fields directly, so building an instance raises no events. The event
 * accessors update the shared handler field without locks, and OnPropertyChanged reads that field
 * once before invoking it.
 */
using System;
using System.ComponentModel;

namespace Ui.Models
{
    public class MotorState : INotifyPropertyChanged
    {
        private int motorId;

        private string motorName;

        private int mappedAxisId;

        private string mappedAxisName;

        private bool homeIsActive;

        private bool limitLowIsActive;

        private bool limitMiddleIsActive;

        private bool limitHighIsActive;

        private bool stepIsActive;

        private bool dirIsActive;

        private bool enableIsActive;

        /// <summary>
        /// Backing delegate for PropertyChanged, null while nothing is subscribed; the add and
        /// remove accessors write it and OnPropertyChanged reads it.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        public bool LimitMiddleIsActive
        {
            get
            {
                return limitMiddleIsActive;
            }
            set
            {
                limitMiddleIsActive = value;
                // The name handed to subscribers comes from a table lookup by numeric id, and the
                // cast assumes that entry is a string; the event fires on every set, even when the
                // new value equals the old one.
                OnPropertyChanged((string)GetString(177520));
            }
        }

        public bool EnableIsActive
        {
            get
            {
                return enableIsActive;
            }
            set
            {
                enableIsActive = value;
                OnPropertyChanged((string)GetString(177562));
            }
        }

        public bool DirIsActive
        {
            get
            {
                return dirIsActive;
            }
            set
            {
                dirIsActive = value;
                OnPropertyChanged((string)GetString(177594));
            }
        }

        public bool StepIsActive
        {
            get
            {
                return stepIsActive;
            }
            set
            {
                stepIsActive = value;
                OnPropertyChanged((string)GetString(177620));
            }
        }

        public bool LimitHighIsActive
        {
            get
            {
                return limitHighIsActive;
            }
            set
            {
                limitHighIsActive = value;
                OnPropertyChanged((string)GetString(177648));
            }
        }

        public int MotorId
        {
            get
            {
                return motorId;
            }
            set
            {
                // Unlike the other setters, this one raises no PropertyChanged, so a change made
                // here is not announced to subscribers.
                motorId = value;
            }
        }

        public int MappedAxisID
        {
            get
            {
                return mappedAxisId;
            }
            set
            {
                mappedAxisId = value;
                OnPropertyChanged((string)GetString(177686));
            }
        }

        public string MappedAxisName
        {
            get
            {
                return mappedAxisName;
            }
            set
            {
                mappedAxisName = value;
                OnPropertyChanged((string)GetString(165898));
            }
        }

        public string MotorName
        {
            get
            {
                return motorName;
            }
            set
            {
                motorName = value;
                OnPropertyChanged((string)GetString(77528));
            }
        }

        public bool HomeIsActive
        {
            get
            {
                return homeIsActive;
            }
            set
            {
                homeIsActive = value;
                OnPropertyChanged((string)GetString(177714));
            }
        }

        public bool LimitLowIsActive
        {
            get
            {
                return limitLowIsActive;
            }
            set
            {
                limitLowIsActive = value;
                OnPropertyChanged((string)GetString(177742));
            }
        }

        public MotorState(int motorID, string motorName, int mappedAxisID, string mappedAxisName, bool homeIsActive, bool limitLowIsActive, bool limitMiddleIsActive, bool limitHighIsActive, bool stepIsActive, bool dirIsActive, bool enableIsActive)
        {
            // Fields are assigned directly rather than through the properties, so construction
            // raises no notifications.
            this.motorId = motorID;
            this.motorName = motorName;
            this.mappedAxisId = mappedAxisID;
            this.mappedAxisName = mappedAxisName;
            this.homeIsActive = homeIsActive;
            this.limitLowIsActive = limitLowIsActive;
            this.limitMiddleIsActive = limitMiddleIsActive;
            this.limitHighIsActive = limitHighIsActive;
            this.stepIsActive = stepIsActive;
            this.dirIsActive = dirIsActive;
            this.enableIsActive = enableIsActive;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free add: read the current delegate, build the combined one, and swap it in
                // only if the field still holds what was read. If another thread changed it in
                // between, CompareExchange returns the newer value and the loop retries. Example:
                // two threads subscribing at once both read null; one swap wins, the other sees a
                // mismatch and combines again onto the winner's delegate.
                PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value), propertyChangedEventHandler2);
                }
                while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                // Same compare-and-retry loop as add; Delegate.Remove returns the list unchanged
                // if value is not in it, and null once the last handler is removed.
                PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value), propertyChangedEventHandler2);
                }
                while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed on another thread after the null check
            // cannot make the call run on null.
            PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
            if (propertyChangedEventHandler == null)
            {
                return;
            }
            propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        internal static object GetString(int id)
        {
            // Returns object, so every caller casts the result to string.
            return StringResources.Table.Get(id);
        }
    }
}
