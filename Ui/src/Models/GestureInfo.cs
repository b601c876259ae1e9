namespace Ui.Models
{
    using System;
    using System.ComponentModel;

    using Shared.Enumerations;
    using Shared.Models;

    using Ui.Enumerations;

    /// <summary>
    /// Information about a particular gesture
    /// </summary>
    public class GestureInfo : INotifyPropertyChanged, IEquatable<GestureInfo>
    {
        /// <summary>
        /// The identifier
        /// </summary>
        private CompositeID id;

        /// <summary>
        /// The gesture
        /// </summary>
        private AnyKeyGesture gesture;

        /// <summary>
        /// The name
        /// </summary>
        private string name;

        /// <summary>
        /// The description
        /// </summary>
        private string description;

        /// <summary>
        /// The gesture to edit
        /// </summary>
        private string gestureToEdit;

        /// <summary>
        /// The module required for the gesture
        /// </summary>
        private ModuleType moduleRequired;

        /// <summary>
        /// The Gesture shortcut group
        /// </summary>
        public ShortcutGroup Group { get; set; }

        /// <summary>
        /// The module required for the gesture
        /// </summary>
        public ModuleType ModuleRequired
        {
            get
            {
                return this.moduleRequired;
            }

            set
            {
                // No change event is raised here, so the screen is not told when the required
                // module changes.
                this.moduleRequired = value;
            }
        }

        /// <summary>
        /// A flat indicating whether the gesture has been changed
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Gets or sets the gesture to edit.
        /// </summary>
        /// <value>
        /// The gesture to edit.
        /// </value>
        public string GestureToEdit
        {
            get
            {
                return this.gestureToEdit;
            }

            set
            {
                if (this.gestureToEdit != value)
                {
                    // IsChanged is not set here; callers that need to track edits must set it
                    // themselves.
                    this.gestureToEdit = value;
                    this.NotifyPropertyChanged("GestureToEdit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the gesture
        /// </summary>
        /// <value>
        /// The gesture.
        /// </value>
        public AnyKeyGesture Gesture
        {
            get
            {
                return this.gesture;
            }

            set
            {
                // The event is raised only when the new value differs by AnyKeyGesture's
                // comparison, so assigning an equal gesture stays silent.
                if (this.gesture != value)
                {
                    this.gesture = value;
                    this.NotifyPropertyChanged("Gesture");
                }
            }
        }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                // Unlike Gesture and GestureToEdit, this raises the event on every assignment,
                // even when the value is unchanged.
                this.description = value;
                this.NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                // This raises the event on every assignment, even when the value is unchanged.
                this.name = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the identifier
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public CompositeID ID
        {
            get
            {
                return this.id;
            }

            set
            {
                // The ID setter raises no change event, so bound views do not refresh when it is
                // reassigned.
                this.id = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GestureInfo" /> class.
        /// </summary>
        public GestureInfo()
        {
            this.id = new CompositeID();
            this.name = string.Empty;
            this.description = string.Empty;
            // This goes through the property setter, but no handler can be attached yet during
            // construction, so no event is raised.
            this.Gesture = null;
            this.moduleRequired = ModuleType.All;
            this.Group = ShortcutGroup.None;
            // Every constructor starts the edit text empty, whatever gesture is supplied.
            this.GestureToEdit = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GestureInfo" /> class.
        /// </summary>
        /// <param name="id">The identifier for the gesture</param>
        /// <param name="gesture">The gesture.</param>
        /// <param name="moduleRequired">The module required.</param>
        /// <param name="name">The gesture name.</param>
        /// <param name="description">The description.</param>
        ///  <param name="group">The gesture shortcut group</param>
        public GestureInfo(CompositeID id, AnyKeyGesture gesture, ModuleType moduleRequired, string name, string description, ShortcutGroup group = ShortcutGroup.None)
        {
            // The identifier is stored as given; a null here later makes GetHashCode and Equals
            // throw.
            this.id = id;
            this.Gesture = gesture;
            this.moduleRequired = moduleRequired;
            this.name = name;
            this.description = description;
            this.Group = group;
            this.GestureToEdit = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GestureInfo" /> class for a default
        /// shortcut, which every module has.
        /// </summary>
        /// <param name="id">The identifier for the gesture</param>
        /// <param name="gesture">The gesture.</param>
        /// <param name="group">The gesture shortcut group</param>
        public GestureInfo(CompositeID id, AnyKeyGesture gesture, ShortcutGroup group)
            : this(id, gesture, ModuleType.All, string.Empty, string.Empty, group)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GestureInfo" /> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="gestureInfo">The gesture information.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="group">The gesture shortcut group</param>
        public GestureInfo(CompositeID id, KeyboardShortcutInfo gestureInfo, string name, string description, ShortcutGroup group = ShortcutGroup.None)
        {
            this.id = id;
            // A null gestureInfo throws here, before any other field is set.
            this.Gesture = gestureInfo.Gesture;
            this.moduleRequired = gestureInfo.ModuleRequired;
            this.name = name;
            this.description = description;
            this.Group = group;
            this.GestureToEdit = string.Empty;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged(String propertyName)
        {
            // With no subscribers the notification is skipped silently.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the identifier, matching Equals. If the ID is changed while this
            // instance sits in a hash set or dictionary key, it can no longer be found. A null
            // identifier passed to a constructor makes this throw.
            return this.id.GetHashCode();
        }

        #region Implementation of IEquatable<GestureInfo>

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Objects that are not a GestureInfo become null here, so the comparison returns false
            // instead of throwing.
            return this.Equals(obj as GestureInfo);
        }

        /// <summary>
        /// Determines whether the specified <see cref="GestureInfo" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the objects are considered equal; otherwise, false.
        /// </returns>
        public bool Equals(GestureInfo obj)
        {
            // Equality looks only at identifiers, so two entries with different gestures, names or
            // groups but the same ID count as equal. A null argument gives false, but a null ID on
            // the other instance makes the call throw.
            return obj != null && obj.ID.Equals(this.ID);
        }

        #endregion
    }
}
