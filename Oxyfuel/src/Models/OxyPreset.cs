namespace Oxyfuel.Models
{
    using System;
    using System.ComponentModel;

    using Common.Cloneable;
    using Common.Constants;
    using Common.Helpers.Methods;

    /// <summary>
    /// This class represents an oxyfuel preset.
    /// </summary>
    public class OxyPreset : INotifyPropertyChanged, IDeepCloneable<OxyPreset>, IComparable<OxyPreset>
    {
        #region Private Fields

        /// <summary>
        /// The OxyPreset metadata.
        /// </summary>
        private readonly OxyPresetMetadata metadata;

        private double cuttingFeed;
        private double probeStartHeight;
        private double probeFeed;
        private double cuttingHeight;
        private double rapidHeight;
        private double probeRadius;
        private double nozzleHeight;
        private double regDelay;
        private double regSpeed;
        private double pipeDiameter;
        private double arcSlowdownRadius;
        private double arcSlowdownPercent;
        private double preheatDelay;
        private double preheatOffDelay;
        private double burningDelay;
        private double cutOffDelay;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the metadata.
        /// </summary>
        public OxyPresetMetadata Metadata
        {
            get
            {
                return this.metadata;
            }
        }

        /// <summary>
        /// Gets or sets the cutting feed.
        /// </summary>
        public double CuttingFeed
        {
            get
            {
                return this.cuttingFeed;
            }

            set
            {
                // Prevent unnecessary invokations of the PropertyChanged event by notifying
                // only if an actual change has taken place
                if (Math.Abs(this.cuttingFeed - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    this.cuttingFeed = value;
                    // The name passed to Raise must match the property name exactly, or bound
                    // views will not refresh.
                    PropertyChanged.Raise(this, "CuttingFeed");
                }
            }
        }

        /// <summary>
        /// Gets or sets the probe start height.
        /// </summary>
        public double ProbeStartHeight
        {
            get
            {
                return this.probeStartHeight;
            }

            set
            {
                // Prevent unnecessary invokations of the PropertyChanged event by notifying
                // only if an actual change has taken place
                if (Math.Abs(this.probeStartHeight - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    this.probeStartHeight = value;
                    PropertyChanged.Raise(this, "ProbeStartHeight");
                }
            }
        }

        /// <summary>
        /// Gets or sets the probe feed.
        /// </summary>
        public double ProbeFeed
        {
            get
            {
                return this.probeFeed;
            }

            set
            {
                // Prevent unnecessary invokations of the PropertyChanged event by notifying
                // only if an actual change has taken place
                if (Math.Abs(this.probeFeed - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.probeFeed = value;
                PropertyChanged.Raise(this, "ProbeFeed");
            }
        }

        /// <summary>
        /// Gets or sets the cutting height.
        /// </summary>
        public double CuttingHeight
        {
            get
            {
                return this.cuttingHeight;
            }

            set
            {
                // As with every setter here, a change smaller than the threshold is lost rather
                // than stored silently.
                if (Math.Abs(this.cuttingHeight - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.cuttingHeight = value;
                PropertyChanged.Raise(this, "CuttingHeight");
            }
        }

        /// <summary>
        /// Gets or sets the rapid height.
        /// </summary>
        public double RapidHeight
        {
            get
            {
                return this.rapidHeight;
            }

            set
            {
                if (Math.Abs(this.rapidHeight - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.rapidHeight = value;
                PropertyChanged.Raise(this, "RapidHeight");
            }
        }

        /// <summary>
        /// Gets or sets the probe radius.
        /// </summary>
        public double ProbeRadius
        {
            get
            {
                return this.probeRadius;
            }

            set
            {
                // Prevent unnecessary invokations of the PropertyChanged event by notifying
                // only if an actual change has taken place
                if (Math.Abs(this.probeRadius - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.probeRadius = value;
                PropertyChanged.Raise(this, "ProbeRadius");
            }
        }

        /// <summary>
        /// Gets or sets the nozzle height.
        /// </summary>
        public double NozzleHeight
        {
            get
            {
                return this.nozzleHeight;
            }

            set
            {
                if (Math.Abs(this.nozzleHeight - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.nozzleHeight = value;
                PropertyChanged.Raise(this, "NozzleHeight");
            }
        }

        /// <summary>
        /// Gets or sets the reg delay.
        /// </summary>
        public double RegDelay
        {
            get
            {
                return this.regDelay;
            }

            set
            {
                if (Math.Abs(this.regDelay - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.regDelay = value;
                PropertyChanged.Raise(this, "RegDelay");
            }
        }

        /// <summary>
        /// Gets or sets the reg speed.
        /// </summary>
        public double RegSpeed
        {
            get
            {
                return this.regSpeed;
            }

            set
            {
                // Same rule as the other setters, written as a guarded block.
                if (Math.Abs(this.regSpeed - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    this.regSpeed = value;
                    PropertyChanged.Raise(this, "RegSpeed");
                }
            }
        }

        /// <summary>
        /// Gets or sets the pipe diameter.
        /// </summary>
        public double PipeDiameter
        {
            get
            {
                return this.pipeDiameter;
            }

            set
            {
                if (Math.Abs(this.pipeDiameter - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.pipeDiameter = value;
                PropertyChanged.Raise(this, "PipeDiameter");
            }
        }

        /// <summary>
        /// Gets or sets the arc slowdown radius.
        /// </summary>
        public double ArcSlowdownRadius
        {
            get
            {
                return this.arcSlowdownRadius;
            }

            set
            {
                if (Math.Abs(this.arcSlowdownRadius - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.arcSlowdownRadius = value;
                PropertyChanged.Raise(this, "ArcSlowdownRadius");
            }
        }

        /// <summary>
        /// Gets or sets the arc slowdown percent.
        /// </summary>
        public double ArcSlowdownPercent
        {
            get
            {
                return this.arcSlowdownPercent;
            }

            set
            {
                if (Math.Abs(this.arcSlowdownPercent - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.arcSlowdownPercent = value;
                PropertyChanged.Raise(this, "ArcSlowdownPercent");
            }
        }

        /// <summary>
        /// Gets or sets the preheat delay.
        /// </summary>
        public double PreheatDelay
        {
            get
            {
                return this.preheatDelay;
            }

            set
            {
                if (Math.Abs(this.preheatDelay - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.preheatDelay = value;
                PropertyChanged.Raise(this, "PreheatDelay");
            }
        }

        /// <summary>
        /// Gets or sets the preheat off delay.
        /// </summary>
        public double PreheatOffDelay
        {
            get
            {
                return this.preheatOffDelay;
            }

            set
            {
                if (Math.Abs(this.preheatOffDelay - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.preheatOffDelay = value;
                PropertyChanged.Raise(this, "PreheatOffDelay");
            }
        }

        /// <summary>
        /// Gets or sets the burning delay.
        /// </summary>
        public double BurningDelay
        {
            get
            {
                return this.burningDelay;
            }

            set
            {
                if (Math.Abs(this.burningDelay - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.burningDelay = value;
                PropertyChanged.Raise(this, "BurningDelay");
            }
        }

        /// <summary>
        /// Gets or sets the cut off delay.
        /// </summary>
        public double CutOffDelay
        {
            get
            {
                return this.cutOffDelay;
            }

            set
            {
                if (Math.Abs(this.cutOffDelay - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.cutOffDelay = value;
                PropertyChanged.Raise(this, "CutOffDelay");
            }
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="OxyPreset"/> class.
        /// </summary>
        /// <param name="metadata">
        /// The OxyPreset metadata to use.
        /// </param>
        public OxyPreset(OxyPresetMetadata metadata)
        {
            // The metadata is kept as given and cannot be replaced later; null is not checked
            // here, yet CompareTo, Equals and GetHashCode all read it, so a null metadata makes
            // those methods throw.
            this.metadata = metadata;

            // Default values
            this.cuttingFeed = 1000.0;
            this.cuttingHeight = 3.2;
            this.probeFeed = 500.0;
            this.probeStartHeight = 5.0;
            this.rapidHeight = 15.0;
            this.regDelay = 1.0;
            this.regSpeed = 300.0;
            this.arcSlowdownRadius = 5.0;
            this.arcSlowdownPercent = 50.0;
            this.burningDelay = 3.0;
            this.cutOffDelay = 0.5;
            this.preheatDelay = 10.0;
            this.preheatOffDelay = 0.5;
            // A zero pipe diameter and zero nozzle height are the starting values; nothing in this
            // class rejects zero or negative values for any setting.
            this.pipeDiameter = 0.0;
            this.probeRadius = 75.0;
            this.nozzleHeight = 0.0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OxyPreset"/> class.
        /// </summary>
        /// <param name="instance">
        /// The instance to clone.
        /// </param>
        private OxyPreset(OxyPreset instance)
        {
            // The clone gets its own copy of the metadata via DeepClone, so renaming or editing
            // the copy's metadata never touches the source preset; the sixteen double fields are
            // value types and copy by assignment.
            this.metadata = instance.Metadata.DeepClone();
            this.cuttingFeed = instance.cuttingFeed;
            this.cuttingHeight = instance.cuttingHeight;
            this.probeFeed = instance.probeFeed;
            this.probeStartHeight = instance.probeStartHeight;
            this.rapidHeight = instance.rapidHeight;
            this.regDelay = instance.regDelay;
            this.regSpeed = instance.regSpeed;
            this.arcSlowdownRadius = instance.arcSlowdownRadius;
            this.arcSlowdownPercent = instance.arcSlowdownPercent;
            this.burningDelay = instance.burningDelay;
            this.cutOffDelay = instance.cutOffDelay;
            this.preheatDelay = instance.preheatDelay;
            this.preheatOffDelay = instance.preheatOffDelay;
            this.pipeDiameter = instance.pipeDiameter;
            this.probeRadius = instance.probeRadius;
            this.nozzleHeight = instance.nozzleHeight;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The deep clone.
        /// </summary>
        /// <returns>
        /// The <see cref="OxyPreset"/>.
        /// </returns>
        public OxyPreset DeepClone()
        {
            // Listeners are not carried over: the new instance starts with no PropertyChanged
            // subscribers, because the copy constructor never touches the event.
            return new OxyPreset(this);
        }

        #endregion

        #region Interface Implementions

        #region INotifyPropertyChanged

        /// <summary>
        /// This event is raised whenever the preset is updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IComparable

        /// <summary>
        /// Compares this instance to a specified object and returns an integer that
        /// indicates whether the value of this instance is less than, equal to, or
        /// greater than the value of the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object to be compared.
        /// </param>
        /// <returns>
        /// A signed integer that indicates the relative order of this instance and
        /// the value argument.
        /// </returns>
        public int CompareTo(OxyPreset obj)
        {
            // Ordering is by name only, ignoring case with an ordinal comparison, so "Steel" and
            // "steel" sort as equal even when Equals says they differ. obj must not be null here,
            // since its Metadata is read directly.
            return string.Compare(this.metadata.Name, obj.Metadata.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether the specified oxyfuel preset is equal to this oxyfuel preset.
        /// </summary>
        /// <param name="other">
        /// The oxyfuel preset to compare to.
        /// </param>
        /// <returns>
        /// True if metadata fields are all equal, false otherwise.
        /// </returns>
        public bool Equals(OxyPreset other)
        {
            // Check for nulls and make sure we are not comparing the same object
            if ((object)other == null)
            {
                return false;
            }

            // The same instance always matches itself, which skips the metadata comparison.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // If everything checks out, we should have a match
            return this.metadata.Equals(other.metadata);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare.
        /// </param>
        /// <returns>
        /// True if the object is equal, false otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a subclass never equals a plain
            // OxyPreset even with the same metadata.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((OxyPreset)obj);
        }

        /// <summary>
        /// The HashCode instance.
        /// </summary>
        /// <returns>
        /// An integer representing the instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes only from the metadata, matching Equals, which also looks only at the
            // metadata; two presets with the same metadata but different speeds or heights hash
            // and compare equal, so changing any setting leaves their position in a hash set or
            // dictionary unchanged.
            return this.metadata.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified oxyfuel preset is equal to the current oxyfuel preset.
        /// </summary>
        /// <param name="left">
        /// The left instance.
        /// </param>
        /// <param name="right">
        /// The right instance.
        /// </param>
        /// <returns>
        /// True if metadata fields are all equal, false otherwise.
        /// </returns>
        public static bool operator ==(OxyPreset left, OxyPreset right)
        {
            // The static object.Equals handles null on either side before calling the virtual
            // Equals, so comparing two null presets gives true and one null gives false without
            // any exception.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified oxyfuel preset is not equal to the current oxyfuel preset.
        /// </summary>
        /// <param name="left">
        /// The left instance.
        /// </param>
        /// <param name="right">
        /// The right instance.
        /// </param>
        /// <returns>
        /// True if any of the metadata fields aren't equal, false otherwise.
        /// </returns>
        public static bool operator !=(OxyPreset left, OxyPreset right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
