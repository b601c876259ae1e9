/*
 * Holds the descriptive settings of a plasma cutting preset (system, amperage, material,
 * thickness, consumables, units, type, default flag and timestamps) and raises PropertyChanged
 * whenever one of them actually changes. Each setter ignores a value equal to the current one,
 * with doubles compared within a tolerance. The setters for values that feed the generated name
 * also raise a change for AutoName. Name is fixed at construction: the public constructors derive
 * it from the other values when none is given, so those values must be set first. Equality and
 * hashing use only Name, compared case-insensitively.
 */
using System;
using System.ComponentModel;
using System.Text;
using Common.Cloneable;
using Common.Collections;
using Common.Constants;
using Common.Helpers.Methods;
using Plasma.Enumerations;
using Shared.Enumerations;
using JetBrains.Annotations;
using Ui.Constants;

namespace Plasma.Models
{
    /// <summary>
    /// Two instances with the same Name in different letter case are equal and hash alike, even if
    /// every other setting differs.
    /// </summary>
    public class PresetMetadata : INotifyPropertyChanged, IDeepCloneable<PresetMetadata>, IEquatable<PresetMetadata>
    {
        private PresetType _presetType;
        private CuttingTypeSet _cuttingTypeSet;
        private string _system;
        private double _amperage;
        private string _material;
        private double _thickness;
        private ConsumablesType _consumablesType;
        private bool _isDefaultSetup;
        private DistanceUnits _distanceUnits;
        private DateTime _created;
        private DateTime _modified;

        /// <summary>
        /// Read-only after construction; ToString, Equals and GetHashCode all read it.
        /// </summary>
        public string Name { get; }

        public string PlasmaCuttingSystem
        {
            get { return _system; }
            set
            {
                if (_system == value) return;
                _system = value;
                PropertyChanged.Raise(this, nameof(PlasmaCuttingSystem));
            }
        }

        public double Amperage
        {
            get { return _amperage; }
            set
            {
                // A new value closer than CommonSharedConstants.DoubleValueDifference to the old
                // one counts as unchanged and raises no notification.
                if (Math.Abs(_amperage - value) < CommonSharedConstants.DoubleValueDifference) return;
                _amperage = value;
                PropertyChanged.Raise(this, nameof(Amperage));
                // AutoName has no backing field, so bound views refresh it only through this extra
                // notification.
                PropertyChanged.Raise(this, nameof(AutoName));
            }
        }

        public string Material
        {
            get { return _material; }
            set
            {
                if (_material == value) return;
                _material = value;
                PropertyChanged.Raise(this, nameof(Material));
                PropertyChanged.Raise(this, nameof(AutoName));
            }
        }

        public double Thickness
        {
            get { return _thickness; }
            set
            {
                if (Math.Abs(_thickness - value) < CommonSharedConstants.DoubleValueDifference) return;
                _thickness = value;
                PropertyChanged.Raise(this, nameof(Thickness));
                PropertyChanged.Raise(this, nameof(AutoName));
            }
        }

        public ConsumablesType ConsumablesType
        {
            get { return _consumablesType; }
            set
            {
                if (_consumablesType.Equals(value)) return;
                _consumablesType = value;
                PropertyChanged.Raise(this, nameof(ConsumablesType));
                PropertyChanged.Raise(this, nameof(AutoName));
            }
        }

        public bool IsDefaultSetup
        {
            get { return _isDefaultSetup; }
            set
            {
                if (_isDefaultSetup == value) return;
                _isDefaultSetup = value;
                // No AutoName notification here because BuildAutoName does not read this flag, nor
                // PlasmaCuttingSystem.
                PropertyChanged.Raise(this, nameof(IsDefaultSetup));
            }
        }

        public DistanceUnits DistanceUnits
        {
            get { return _distanceUnits; }
            set
            {
                if (_distanceUnits.Equals(value)) return;
                _distanceUnits = value;
                PropertyChanged.Raise(this, nameof(DistanceUnits));
                PropertyChanged.Raise(this, nameof(AutoName));
            }
        }
        
        /// <summary>
        /// Falls back to Name when BuildAutoName returns null, i.e. when none of amperage,
        /// consumables or material contribute text.
        /// </summary>
        public string AutoName => BuildAutoName() ?? Name;

        public PresetType PresetType
        {
            get { return _presetType; }
            set
            {
                if (_presetType == value) return;
                _presetType = value;
                PropertyChanged.Raise(this, nameof(PresetType));
            }
        }

        public CuttingTypeSet CuttingTypeSet
        {
            get { return _cuttingTypeSet; }
            set
            {
                if (_cuttingTypeSet.Equals(value)) return;
                _cuttingTypeSet = value;
                PropertyChanged.Raise(this, nameof(CuttingTypeSet));
            }
        }

        public DateTime Created
        {
            get { return _created; }
            set
            {
                if (_created.Equals(value)) return;
                _created = value;
                PropertyChanged.Raise(this, nameof(Created));
            }
        }

        public DateTime Modified
        {
            get { return _modified; }
            set
            {
                if (_modified.Equals(value)) return;
                _modified = value;
                PropertyChanged.Raise(this, nameof(Modified));
            }
        }

        /// <summary>
        /// Defaults are assigned through the setters, so a value already equal to the field's
        /// default (within tolerance for doubles) is skipped without raising anything.
        /// </summary>
        public PresetMetadata([NotNull] string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException($"{nameof(name)} cannot be null.");
            }
            Name = name;
            Amperage = PMConstants.DoubleDefaultValue;
            Thickness = PMConstants.DoubleDefaultValue;
            Created = DateTime.Now;
            Modified = DateTime.Now;
            PlasmaCuttingSystem = Enumerations.PlasmaCuttingSystem.Other.ToString();
            Material = MaterialType.Other.ToString();
            IsDefaultSetup = false;
            ConsumablesType = ConsumablesType.Unknown;
            DistanceUnits = DistanceUnits.Metric;
        }

        public PresetMetadata(string name, string system, double amperage, string material, double thickness, ConsumablesType ctype, DistanceUnits units, bool isDefault = false)
        {
            PlasmaCuttingSystem = system;
            Amperage = amperage;
            Material = material;
            Thickness = thickness;
            ConsumablesType = ctype;
            IsDefaultSetup = isDefault;
            DistanceUnits = units;
            Created = DateTime.Now;
            Modified = DateTime.Now;
            // Must run after the assignments above because BuildAutoName reads them; e.g. amperage
            // 45, default consumables, material "Steel", thickness 6, Metric gives
            // "45AmpSteel@/6mm".
            Name = string.IsNullOrEmpty(name) ? BuildAutoName() : name;
            // Reached when no name is passed and nothing builds a name, e.g. amperage 0, default
            // consumables type and an empty material.
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException($"{nameof(name)} cannot be null.");
            }
        }

        public PresetMetadata(string name, PlasmaCuttingSystem system, double amperage, MaterialType material, double thickness, ConsumablesType type, DistanceUnits units, bool isDefault = false)
        {
            PlasmaCuttingSystem = system.ToString();
            Amperage = amperage;
            Material = material.ToString();
            Thickness = thickness;
            ConsumablesType = type;
            IsDefaultSetup = isDefault;
            DistanceUnits = units;
            Created = DateTime.Now;
            Modified = DateTime.Now;
            Name = string.IsNullOrEmpty(name) ? BuildAutoName() : name;
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException($"{nameof(name)} cannot be null.");
            }
        }
        
        /// <summary>
        /// Only null newName falls back to the source's Name; an empty string is kept as is.
        /// PropertyChanged subscribers of the source are not carried over, so setter notifications
        /// here reach no one.
        /// </summary>
        private PresetMetadata(PresetMetadata other, string newName)
        {
            Name = newName ?? other.Name;
            PlasmaCuttingSystem = other.PlasmaCuttingSystem;
            Amperage = other.Amperage;
            Material = other.Material;
            Thickness = other.Thickness;
            ConsumablesType = other.ConsumablesType;
            IsDefaultSetup = other.IsDefaultSetup;
            // Direct field writes skip the equality checks and notifications that the setters
            // would perform.
            _presetType = other._presetType;
            _cuttingTypeSet = other._cuttingTypeSet;
            _created = other._created;
            _modified = other._modified;
            _distanceUnits = other._distanceUnits;
        }

        /// <summary>
        /// Appends parts in a fixed order: amperage, then consumables type, then material with
        /// thickness. Thickness is used only when a material is present.
        /// </summary>
        private string BuildAutoName()
        {
            var sb = new StringBuilder();
            if (Amperage > 0)
                sb.Append($"{Amperage}Amp");
            // Compares against the enum's default value, so that member never appears in the
            // generated name.
            if (ConsumablesType != default(ConsumablesType))
                sb.Append($"{ConsumablesType}");
            if (!string.IsNullOrEmpty(Material))
            {
                sb.Append($"{Material}@");
                // A non-positive thickness appends a single space instead, e.g. material
                // "Aluminum" with thickness 0 yields "Aluminum@ ".
                sb.Append(Thickness > 0
                    ? $"/{Thickness}{(DistanceUnits.Equals(Common.Collections.DistanceUnits.Metric) ? "mm" : "inch")}"
                    : " ");
            }
            var autoName = sb.ToString();
            // Returns null rather than an empty string so that AutoName can use the ?? fallback to
            // Name.
            if (!string.IsNullOrWhiteSpace(autoName)) return autoName;
            return null;
        }

        /// <summary>
        /// Returns the fixed Name, not the possibly changing AutoName.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The copy keeps the same Name, so it compares equal to the source.
        /// </summary>
        public PresetMetadata DeepClone()
        {
            return new PresetMetadata(this, null);
        }

        /// <summary>
        /// With a differently named copy, the copy and the source are not equal because equality
        /// rests on Name alone.
        /// </summary>
        public PresetMetadata DeepClone(string newName)
        {
            return new PresetMetadata(this, newName);
        }

        /// <summary>
        /// All properties other than Name are ignored; a null argument gives false.
        /// </summary>
        public bool Equals(PresetMetadata other)
        {
            return !ReferenceEquals(other, null) && (ReferenceEquals(this, other) ||
                                     string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The exact type check means an instance of a derived type never equals a base instance
        /// through this overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            return !ReferenceEquals(null, obj) &&
                   (ReferenceEquals(this, obj) || obj.GetType() == GetType() && Equals((PresetMetadata) obj));
        }

        /// <summary>
        /// Uses the same case-insensitive comparison as Equals, so equal instances produce the same
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public static bool operator ==(PresetMetadata left, PresetMetadata right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before calling the
            // overridden Equals(object).
            return object.Equals(left, right);
        }

        public static bool operator !=(PresetMetadata left, PresetMetadata right)
        {
            return !(left == right);
        }
    }
}
