namespace Ui.Core
{
    using System.Windows.Input;

    using Common.Collections;

    using Ui.Models;

    /// <summary>
    /// A default shortcut gesture: a key with optional modifiers, acting once per press unless
    /// another type is given.
    /// </summary>
    public class Gesture : AnyKeyGesture
    {
        public Gesture(Key key, ModifierKeys modifiers = ModifierKeys.None, ShortcutActionType type = ShortcutActionType.Normal)
            : base(key, modifiers, type)
        {
        }
    }
}
