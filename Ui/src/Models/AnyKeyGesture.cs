namespace Ui.Models
{
    using System;
    using System.Windows.Input;

    using Common.Collections;

    /// <summary>
    /// A keyboard shortcut: a key with its modifiers and how the bound control reacts to it.
    /// Unlike <see cref="KeyGesture"/>, any key is allowed, also without a modifier.
    /// </summary>
    public class AnyKeyGesture : IEquatable<AnyKeyGesture>
    {
        public AnyKeyGesture(Key key, ModifierKeys modifiers, ShortcutActionType type)
        {
            this.Key = key;
            this.Modifiers = modifiers;
            this.Type = type;
        }

        /// <summary>
        /// The key; Key.None for an unbound shortcut.
        /// </summary>
        public Key Key { get; }

        public ModifierKeys Modifiers { get; }

        /// <summary>
        /// How the control is driven while the keys are held.
        /// </summary>
        public ShortcutActionType Type { get; }

        public bool Equals(AnyKeyGesture other)
        {
            return !(other is null) && this.Key == other.Key && this.Modifiers == other.Modifiers && this.Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AnyKeyGesture);
        }

        public override int GetHashCode()
        {
            return ((int)this.Key * 397) ^ ((int)this.Modifiers * 31) ^ this.Type.GetHashCode();
        }

        public static bool operator ==(AnyKeyGesture left, AnyKeyGesture right)
        {
            return left is null ? right is null : left.Equals(right);
        }

        public static bool operator !=(AnyKeyGesture left, AnyKeyGesture right)
        {
            return !(left == right);
        }
    }
}
