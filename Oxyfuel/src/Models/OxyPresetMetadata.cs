using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Common.Collections;
using Common.Constants;
using Common.Helpers.Methods;
using Shared.Enumerations;
using JetBrains.Annotations;
using Ui.Annotations;
using Ui.Constants;
using Common.Cloneable;

namespace Oxyfuel.Models
{
    /// <summary>
    /// Preset metadata whose equality and hash go by Name alone, ignoring case, so two presets with
    /// the same name but different material or thickness count as the same.
    /// </summary>
    public class OxyPresetMetadata : INotifyPropertyChanged, IDeepCloneable<OxyPresetMetadata>, IEquatable<OxyPresetMetadata>
    {
        #region Properties

        #region Material

        public string Material
        {
            get { return material; }
            set
            {
                if (Equals(material, value))
                    return;

                material = value;

                // DefaultName is built from material, thickness and units, so bindings to it are
                // refreshed whenever one of these changes.
                PropertyChanged.Raise(this, "Material");
                PropertyChanged.Raise(this, "DefaultName");
            }
        }

        #endregion Material

        #region Thickness

        public double Thickness
        {
            get { return thickness; }
            set
            {
                // Changes smaller than DoubleValueDifference are ignored, so tiny rounding
                // differences raise no change events.
                if (Math.Abs(this.thickness - value) < CommonSharedConstants.DoubleValueDifference)
                    return;

                this.thickness = value;

                PropertyChanged.Raise(this, "Thickness");
                PropertyChanged.Raise(this, "DefaultName");
            }
        }

        #endregion Thickness

        #region IsDefaultSetup

        public bool IsDefaultSetup
        {
            get { return isDefaultSetup; }
            set
            {
                if (this.isDefaultSetup.Equals(value))
                    return;

                this.isDefaultSetup = value;

                PropertyChanged.Raise(this, "IsDefaultSetup");
            }
        }

        #endregion IsDefaultSetup

        #region DistanceUnits

        public DistanceUnits DistanceUnits
        {
            get { return distanceUnits; }
            set
            {
                if (distanceUnits.Equals(value))
                    return;

                distanceUnits = value;

                PropertyChanged.Raise(this, "DistanceUnits");
                PropertyChanged.Raise(this, "DefaultName");
            }
        }

        #endregion DistanceUnits


        #region Name

        public string Name
        {
            // An empty or null stored name falls back to the defaultName field set at construction
            // or copy, not to the live DefaultName property.
            get { return string.IsNullOrEmpty(name) ? defaultName : name; }
            set
            {
                // A null name is rejected, but an empty one is accepted and makes Name fall back
                // to defaultName.
                if (value == null)
                    throw new ArgumentNullException("value");

                // The comparison ignores case, so a change of letter case only is dropped with no
                // event, matching the case-insensitive equality.
                if (value.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return;

                name = value;

                PropertyChanged.Raise(this, "Name");
            }
        }

        #endregion Name

        #region DefaultName

        public string DefaultName
        {
            get
            {
                return BuildDefaultName();
            }
        }

        #endregion DefaultName

        #region PresetType

        public PresetType PresetType
        {
            get { return presetType; }
            set
            {
                if (presetType == value)
                    return;

                presetType = value;

                PropertyChanged.Raise(this, "PresetType");
            }
        }

        #endregion PresetType

        #region Created

        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created.Equals(value))
                    return;

                created = value;

                PropertyChanged.Raise(this, "Created");
            }
        }

        #endregion Created

        #region Modified

        public DateTime Modified
        {
            get { return modified; }
            set
            {
                if (modified.Equals(value))
                    return;

                modified = value;

                PropertyChanged.Raise(this, "Modified");
            }
        }

        #endregion Modified

        #endregion Properties

        #region Constructor

        public OxyPresetMetadata(PresetType ptype, [NotNull] string name)
        {
            // Presets made here always carry an explicit name; defaultName stays null, so ToString
            // and Name rely on this name.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name");

            presetType = ptype;
            this.name = name;

            distanceUnits = DistanceUnits.Metric;
            material = string.Empty;
            thickness = Ui.Constants.PMConstants.DoubleDefaultValue;
            created = DateTime.Now;
            modified = DateTime.Now;
            isDefaultSetup = false;
        }

        public OxyPresetMetadata(PresetType ptype, string material, double thickness, DistanceUnits units, bool isDefault = false)
        {
            presetType = ptype;
            this.material = material;
            this.thickness = thickness;
            distanceUnits = units;

            modified = DateTime.Now;
            created = DateTime.Now;

            // The name is captured once from the current material, thickness and units. Later
            // edits change DefaultName but not this stored value. Example: "Steel", 12.5, Metric
            // gives "Steel 12.5 mmThick".
            defaultName = DefaultName;

            isDefaultSetup = isDefault;
        }

        /// <summary>
        /// Copies every field, including the stored name and the captured defaultName, so a clone
        /// compares equal to its source.
        /// </summary>
        private OxyPresetMetadata(OxyPresetMetadata other)
        {
            material = other.material;
            thickness = other.thickness;
            distanceUnits = other.distanceUnits;
            presetType = other.presetType;
            name = other.name;
            defaultName = other.defaultName;
            isDefaultSetup = other.isDefaultSetup;
            created = other.created;
            modified = other.modified;
        }

        #endregion Constructor

        #region Methods

        private string BuildDefaultName()
        {
            var sb = new StringBuilder();

            // Without a material the default name is empty, whatever the thickness.
            if (string.IsNullOrEmpty(material))
                return sb.ToString();

            sb.AppendFormat("{0}", material);

            // Zero or negative thickness is left out, so the name is just the material. The number
            // is formatted with the current culture, and any unit other than Metric is shown as
            // "in".
            if (thickness > 0.0)
                sb.AppendFormat("{0}{1}{2}Thick",  " ", thickness, " " + (distanceUnits.Equals(DistanceUnits.Metric) ? "mm" : "in"));

            return sb.ToString();
        }

        #region ToString

        public override string ToString()
        {
            // Uses the same fallback as Name, so a nameless preset shows its captured default
            // name.
            return string.IsNullOrEmpty(name) ? defaultName : name;
        }

        #endregion ToString


        #region IDeepColonable.DeepClone

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///   A new object that is a copy of this instance.
        /// </returns>
        public OxyPresetMetadata DeepClone()
        {
            return new OxyPresetMetadata(this);
        }
        #endregion

        #region IEquatable Methods
        #region Equals(OxyPresetMetadata other)

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object and the current object are equal; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. </param>
        public bool Equals(OxyPresetMetadata other)
        {
            // The cast to object makes this a reference null test rather than a call to the
            // overloaded == operator, which would recurse back into Equals.
            if ((object)other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Only the name decides equality. Presets made with the material-based constructor
            // have a null stored name, so they compare by their captured default name.
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }
        #endregion Equals(OxyPresetMetadata other)

        #region Equals(object other)

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object and the current object are equal; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so an instance of a derived type is never equal to
            // a base instance even with the same name.
            return obj.GetType() != GetType() ? false : Equals((OxyPresetMetadata) obj);
        }
        #endregion Equals(object other)
        #endregion IEquatable Methods

        #region Hash Code
        /// <summary>
        ///   Gets the hash code.
        /// </summary>
        /// <returns>
        ///   A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash ignores case in the same way as Equals, so names differing only in case
            // land in the same bucket, as equal objects must. A null name hashes to 0.
            return Name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name); 
        }

        #endregion Hash Code

        #region Operators

        #region (Equal operator)
        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <remarks>
        /// Tests equality comparison [non-distinct].
        /// </remarks>
        public static bool operator ==(OxyPresetMetadata left, OxyPresetMetadata right)
        {
            // object.Equals handles null on either side first and then calls the overridden
            // Equals, so comparing against null does not throw.
            return Equals(left, right);
        }
        #endregion

        #region (Not equal operator)
        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        /// <remarks>
        /// Tests inequality (distinct) comparison.
        /// </remarks>
        public static bool operator !=(OxyPresetMetadata left, OxyPresetMetadata right)
        {
            return !Equals(left, right);
        }
        #endregion
        #endregion Operators
        #endregion Methods

        #region Fields

        private string name, defaultName;

        private string material;

        private PresetType presetType;

        private DateTime created, modified;
        public event PropertyChangedEventHandler PropertyChanged;
        private double thickness;
        private bool isDefaultSetup;
        private DistanceUnits distanceUnits;

        #endregion Fields
    }
}
