/*
 * Models one initialisation-string parameter: a code string, a group, a defined flag and a
 * name-to-value map of parameters that starts empty. Changes to Group and IsDefined are reported
 * through PropertyChanged for binding. Equality works on the code string, which is split on "; ".
 * The second segment is matched ignoring case, and the third is read as a number and matched
 * within a small tolerance. The == and != operators, Equals(object) and GetHashCode all route
 * through that value comparison, so instances can be used in hash-based collections.
 */
using Common.Helpers.Methods;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Ui.Constants;

namespace Ui.Models
{
    public class InitStringParam : INotifyPropertyChanged, IEquatable<InitStringParam>
    {
        /// <summary>
        /// Written only through the IsDefined setter and the constructor; the constructor assigns
        /// it without raising a change event.
        /// </summary>
        private bool _isDefined;

        private ParamGroup _group;

        private readonly string _code;

        /// <summary>
        /// Created empty once and handed out by reference, so callers fill or change it in place,
        /// and none of that raises PropertyChanged.
        /// </summary>
        private readonly Dictionary<string, double> _parameters;

        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._code;
            }
        }

        public Dictionary<string, double> Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._parameters;
            }
        }

        public ParamGroup Group
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._group;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._group = value;
                // Raised on every assignment, even when the same group is assigned again, unlike
                // IsDefined.
                global::Common.Helpers.Methods.ExtensionMethods.Raise(this.PropertyChanged, this, "Group");
            }
        }

        public bool IsDefined
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isDefined;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skips the event when the value is unchanged, so bound listeners are not told of
                // non-changes.
                if (value == this._isDefined)
                {
                    return;
                }
                this._isDefined = value;
                global::Common.Helpers.Methods.ExtensionMethods.Raise(this.PropertyChanged, this, "IsDefined");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;



        #pragma warning disable 414, 3021
        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitStringParam(string code, bool isDefined, ParamGroup group)
        {
            this._code = code;
            this._isDefined = isDefined;
            this._group = group;
            this._parameters = new Dictionary<string, double>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(InitStringParam other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Codes are expected to have a name in the second segment and a number in the third;
            // the first segment takes no part in equality.
            string[] strArrays = Regex.Split(this.Code, "; ");
            string[] strArrays1 = Regex.Split(other.Code, "; ");
            string str = strArrays[1];
            string str1 = strArrays1[1];
            // Both numbers are parsed with PMConstants.DoubleDefaultValue passed as the default.
            double @double = HelperMethods.GetDouble(strArrays[2], PMConstants.DoubleDefaultValue);
            double num = HelperMethods.GetDouble(strArrays1[2], PMConstants.DoubleDefaultValue);
            if (!string.Equals(str, str1, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // For example, "a; Gain; 1.5" and "b; GAIN; 1.5" are equal: the names match ignoring
            // case and the difference of 0 is below the shared tolerance.
            return Math.Abs(@double - num) < Common.Constants.CommonSharedConstants.DoubleValueDifference;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Both operands are typed as object here, so this is a reference check and does not
            // call the overloaded operator.
            if (this == obj)
            {
                return true;
            }
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != base.GetType())
            {
                return false;
            }
            return this.Equals((InitStringParam)obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Hashes only the name field that Equals compares case-insensitively; the tolerant
            // numeric field cannot take part in the hash. Codes too short for Equals hash whole.
            string[] strArrays = Regex.Split(this.Code, "; ");
            return StringComparer.OrdinalIgnoreCase.GetHashCode(strArrays.Length > 2 ? strArrays[1] : this.Code);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(InitStringParam left, InitStringParam right)
        {
            // object.Equals handles nulls and identical references first, then calls the virtual
            // Equals(object) above.
            return object.Equals(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(InitStringParam left, InitStringParam right)
        {
            return !object.Equals(left, right);
        }

    #endregion

        #pragma warning restore 

    }
}
