/*
 * Holds one named set of numeric cutting and regulation settings as a mutable object that reports
 * changes through PropertyChanged, with its identity kept entirely in its metadata. Each property
 * setter stores a new value only when it differs enough from the current one, then raises
 * PropertyChanged with the property's name. Copies go through a private copy constructor that
 * duplicates every setting and either takes supplied metadata or deep-clones the source's;
 * DeepClone and the renaming constructor both route through it. Equality, hashing and ordering
 * read only the metadata, so editing a setting never changes how a preset compares, hashes or
 * sorts.
 */
namespace Plasma.Models {
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Common.Cloneable;
    using Common.Constants;
    using Common.Helpers.Methods;

    public class Preset :
        INotifyPropertyChanged,
        IDeepCloneable<Preset>,
        IComparable<Preset>,
        IEquatable<Preset> {
        #region fields

        /// <summary>
        /// Backing values for the settings, grouped the way the constructors assign them. Outside
        /// the constructors they change only through the properties below; the constructors write
        /// them directly and so raise no change events.
        /// </summary>
        private double cuttingFeed;

        private double cuttingFeedProd;

        private double probeStartHeight;

        private double probeFeed;


        private double pierceHeight;

        private double pierceDelay;

        private double cuttingHeight;

        private double durationArcTransfer;

        private double rapidHeight;

        private double probeRadius;

        private double nozzleHeight;

        private bool edgeStart;


        private double voltageDesired;

        private double voltageDesiredProd;

        private double voltageExcess;

        private double voltageDivider;

        private double regulationDelay;

        private double smartBurnHeight;

        private double regulationSpeed;

        private double regulationSpeedMin;


        private double tubeDiameter;

        private double arcSlowdownRadius;

        private double arcSlowdownPercent;


        /// <summary>
        /// Readonly, so a preset keeps the same metadata object for its whole life, and a
        /// differently named preset comes from the renaming constructor rather than from swapping
        /// this reference. Equals, GetHashCode, CompareTo and ToString all dereference it, so it
        /// must not be null.
        /// </summary>
        private readonly PresetMetadata metadata;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the stored reference itself rather than a copy.
        /// </summary>
        public PresetMetadata Metadata
        {
            get { return this.metadata; }
        }

        public double CuttingFeed
        {
            get { return this.cuttingFeed; }
            set
            {
                // A value closer to the stored one than
                // CommonSharedConstants.DoubleValueDifference is ignored: the field keeps its old
                // value and no event fires, so several small writes, each under the tolerance,
                // never move the value even if together they add up to more. NaN fails this
                // comparison, so assigning NaN always stores it and raises the event, even when
                // the field already holds NaN.
                if (Math.Abs(this.cuttingFeed - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.cuttingFeed = value;
                // The name is a string literal, so renaming the property means updating this
                // argument too, or listeners keyed on the new name will never hear of changes.
                this.PropertyChanged.Raise(this, "CuttingFeed");
            }
        }


        /// <summary>
        /// Kept separate from CuttingFeed: nothing here derives one from the other, and their
        /// defaults differ, 1000.0 against 1300.0.
        /// </summary>
        public double CuttingFeedProd
        {
            get { return this.cuttingFeedProd; }
            set
            {
                if (Math.Abs(this.cuttingFeedProd - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.cuttingFeedProd = value;
                this.PropertyChanged.Raise(this, "CuttingFeedProd");
            }
        }


        public double ProbeStartHeight
        {
            get { return this.probeStartHeight; }
            set
            {
                if (Math.Abs(this.probeStartHeight - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.probeStartHeight = value;
                this.PropertyChanged.Raise(this, "ProbeStartHeight");
            }
        }


        public double ProbeFeed
        {
            get { return this.probeFeed; }
            set
            {
                if (Math.Abs(this.probeFeed - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.probeFeed = value;
                this.PropertyChanged.Raise(this, "ProbeFeed");
            }
        }


        public double PierceHeight
        {
            get { return this.pierceHeight; }
            set
            {
                if (Math.Abs(this.pierceHeight - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.pierceHeight = value;
                this.PropertyChanged.Raise(this, "PierceHeight");
            }
        }


        public double PierceDelay
        {
            get { return this.pierceDelay; }
            set
            {
                if (Math.Abs(this.pierceDelay - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.pierceDelay = value;
                this.PropertyChanged.Raise(this, "PierceDelay");
            }
        }


        public double CuttingHeight
        {
            get { return this.cuttingHeight; }
            set
            {
                if (Math.Abs(this.cuttingHeight - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.cuttingHeight = value;
                this.PropertyChanged.Raise(this, "CuttingHeight");
            }
        }


        public double DurationArcTransfer
        {
            get { return this.durationArcTransfer; }
            set
            {
                if (Math.Abs(this.durationArcTransfer - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.durationArcTransfer = value;
                this.PropertyChanged.Raise(this, "DurationArcTransfer");
            }
        }


        public double RapidHeight
        {
            get { return this.rapidHeight; }
            set
            {
                if (Math.Abs(this.rapidHeight - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.rapidHeight = value;
                this.PropertyChanged.Raise(this, "RapidHeight");
            }
        }


        public double ProbeRadius
        {
            get { return this.probeRadius; }
            set
            {
                if (Math.Abs(this.probeRadius - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.probeRadius = value;
                this.PropertyChanged.Raise(this, "ProbeRadius");
            }
        }


        public double NozzleHeight
        {
            get { return this.nozzleHeight; }
            set
            {
                if (Math.Abs(this.nozzleHeight - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.nozzleHeight = value;
                this.PropertyChanged.Raise(this, "NozzleHeight");
            }
        }


        public bool EdgeStart
        {
            get { return this.edgeStart; }
            set
            {
                // Unlike the double properties this compares exactly, so only a real flip between
                // true and false raises EdgeStart.
                if (this.edgeStart.Equals(value)) {
                    return;
                }

                this.edgeStart = value;
                this.PropertyChanged.Raise(this, "EdgeStart");
            }
        }


        public double VoltageDesired
        {
            get { return this.voltageDesired; }
            set
            {
                if (Math.Abs(this.voltageDesired - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.voltageDesired = value;
                this.PropertyChanged.Raise(this, "VoltageDesired");
            }
        }


        /// <summary>
        /// Like CuttingFeedProd it has no link to its partner: VoltageDesired and
        /// VoltageDesiredProd both start at 149.0 but change independently.
        /// </summary>
        public double VoltageDesiredProd
        {
            get { return this.voltageDesiredProd; }
            set
            {
                if (Math.Abs(this.voltageDesiredProd - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.voltageDesiredProd = value;
                this.PropertyChanged.Raise(this, "VoltageDesiredProd");
            }
        }


        public double VoltageExcess
        {
            get { return this.voltageExcess; }
            set
            {
                if (Math.Abs(this.voltageExcess - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.voltageExcess = value;
                this.PropertyChanged.Raise(this, "VoltageExcess");
            }
        }


        public double VoltageDivider
        {
            get { return this.voltageDivider; }
            set
            {
                if (Math.Abs(this.voltageDivider - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.voltageDivider = value;
                this.PropertyChanged.Raise(this, "VoltageDivider");
            }
        }


        public double RegulationDelay
        {
            get { return this.regulationDelay; }
            set
            {
                if (Math.Abs(this.regulationDelay - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.regulationDelay = value;
                this.PropertyChanged.Raise(this, "RegulationDelay");
            }
        }


        public double SmartBurnHeight
        {
            get { return this.smartBurnHeight; }
            set
            {
                if (Math.Abs(this.smartBurnHeight - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.smartBurnHeight = value;
                this.PropertyChanged.Raise(this, "SmartBurnHeight");
            }
        }


        public double RegulationSpeed
        {
            get { return this.regulationSpeed; }
            set
            {
                if (Math.Abs(this.regulationSpeed - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.regulationSpeed = value;
                this.PropertyChanged.Raise(this, "RegulationSpeed");
            }
        }


        public double RegulationSpeedMin
        {
            get { return this.regulationSpeedMin; }
            set
            {
                if (Math.Abs(this.regulationSpeedMin - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.regulationSpeedMin = value;
                this.PropertyChanged.Raise(this, "RegulationSpeedMin");
            }
        }


        public double TubeDiameter
        {
            get { return this.tubeDiameter; }
            set
            {
                if (Math.Abs(this.tubeDiameter - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.tubeDiameter = value;
                this.PropertyChanged.Raise(this, "TubeDiameter");
            }
        }


        public double ArcSlowdownRadius
        {
            get { return this.arcSlowdownRadius; }
            set
            {
                if (Math.Abs(this.arcSlowdownRadius - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.arcSlowdownRadius = value;
                this.PropertyChanged.Raise(this, "ArcSlowdownRadius");
            }
        }


        public double ArcSlowdownPercent
        {
            get { return this.arcSlowdownPercent; }
            set
            {
                if (Math.Abs(this.arcSlowdownPercent - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }

                this.arcSlowdownPercent = value;
                this.PropertyChanged.Raise(this, "ArcSlowdownPercent");
            }
        }

        #endregion

        /// <summary>
        /// Fills every setting with a fixed default, for example CuttingFeed 1000.0, PierceHeight
        /// 6.4 and ArcSlowdownPercent 50.0, and stores meta as given without checking it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Preset(PresetMetadata meta) {
            this.cuttingFeed = 1000.0;
            this.cuttingFeedProd = 1300.0;
            this.probeStartHeight = 5.0;
            this.probeFeed = 500.0;

            this.pierceHeight = 6.4;
            this.pierceDelay = 0.75;
            this.cuttingHeight = 3.2;
            this.durationArcTransfer = 0.0;
            this.rapidHeight = 15.0;
            this.probeRadius = 75.0;
            this.nozzleHeight = 0.0;
            this.edgeStart = false;

            this.voltageDesired = 149.0;
            this.voltageDesiredProd = 149.0;
            this.voltageExcess = 15.0;
            this.voltageDivider = 1.0;
            this.regulationDelay = 1.0;
            this.regulationSpeed = 300.0;
            this.regulationSpeedMin = 100.0;
            this.smartBurnHeight = 1.5;

            this.tubeDiameter = 0.0;
            this.arcSlowdownRadius = 5.0;
            this.arcSlowdownPercent = 50.0;

            this.metadata = meta;
        }

        /// <summary>
        /// Copies every setting field by field. A setting field added to the class must also be
        /// copied here, or clones get 0 or false for it instead of the source's value. The
        /// PropertyChanged event is not copied, so the new preset starts with no subscribers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Preset(Preset other, PresetMetadata newMetadata = null) {
            this.cuttingFeed = other.cuttingFeed;
            this.cuttingFeedProd = other.cuttingFeedProd;
            this.probeStartHeight = other.probeStartHeight;
            this.probeFeed = other.probeFeed;

            this.pierceHeight = other.pierceHeight;
            this.pierceDelay = other.pierceDelay;
            this.cuttingHeight = other.cuttingHeight;
            this.durationArcTransfer = other.durationArcTransfer;
            this.rapidHeight = other.rapidHeight;
            this.probeRadius = other.probeRadius;
            this.nozzleHeight = other.nozzleHeight;
            this.edgeStart = other.edgeStart;

            this.voltageDesired = other.voltageDesired;
            this.voltageDesiredProd = other.voltageDesiredProd;
            this.voltageExcess = other.voltageExcess;
            this.voltageDivider = other.voltageDivider;
            this.regulationDelay = other.regulationDelay;
            this.regulationSpeed = other.regulationSpeed;
            this.regulationSpeedMin = other.regulationSpeedMin;
            this.smartBurnHeight = other.smartBurnHeight;

            this.tubeDiameter = other.tubeDiameter;
            this.arcSlowdownRadius = other.arcSlowdownRadius;
            this.arcSlowdownPercent = other.arcSlowdownPercent;

            // With newMetadata left null, the default, the copy gets its own deep clone of the
            // source's metadata; a supplied object is used as is, not cloned again.
            this.metadata = newMetadata ?? other.Metadata.DeepClone();
        }

        /// <summary>
        /// A copy of other under a new name; the rest of the metadata is copied too.
        /// </summary>
        internal Preset(Preset other, string newName)
            : this(other, other.Metadata.DeepClone(newName)) {
        }

        /// <summary>
        /// Raised by a setter only after its field is updated; construction and cloning never raise
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Preset DeepClone() {
            // Without new metadata the clone carries a deep copy of this preset's metadata.
            return new Preset(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(Preset obj) {
            // Orders by name alone with ordinal, case-insensitive comparison, so "Steel" and
            // "steel" compare as 0 while Equals, which defers to PresetMetadata.Equals instead,
            // may still report them different. obj must not be null, since its Metadata is read
            // without a check.
            return string.Compare(this.Metadata.Name, obj.Metadata.Name, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Preset other) {
            // This goes through the overloaded operator, which reaches object.Equals and returns
            // false for a non-null other without calling back into this method, so there is no
            // recursion.
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // The settings are never compared, so two presets whose metadata is equal count as
            // equal even if every feed and voltage differs.
            return Metadata.Equals(other.Metadata);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // Comparing runtime types means an instance of a class derived from Preset never
            // equals a plain Preset, even with equal metadata.
            return obj.GetType() == GetType() && Equals((Preset)obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() {
            // Hashes the metadata only, matching Equals, so changing settings through the
            // properties leaves a preset's hash unchanged while it sits in a hashed collection.
            return Metadata.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(Preset left, Preset right) {
            // object.Equals returns true when both sides are null or the same reference, false
            // when only one is null, and otherwise calls left's Equals(object), so the operators
            // follow the type and metadata checks above.
            return object.Equals(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(Preset left, Preset right) {
            return !object.Equals(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            // Presets display by name only, so two presets with the same name print alike whatever
            // their settings.
            return this.Metadata.Name;
        }
    }
}
