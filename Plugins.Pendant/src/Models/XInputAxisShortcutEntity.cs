using Common.Collections;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// UI and model helpers for the XInput Axis Shortcut Rates
    /// </summary>
    public class XInputAxisShortcutEntity {
        /// <summary>
        /// View entities used for binding an AxisShortcutRates into the UI. The parameterless
        /// constructor leaves Shortcut null.
        /// </summary>
        public CollectionViewEntity ControlView { get; set; }
        public CollectionViewEntity ActionView { get; set; }
        public AxisShortcutRates Shortcut { get; set; }
        public int Id { get; set; }

        public XInputAxisShortcutEntity() {}

        public XInputAxisShortcutEntity(AxisShortcutRates shortcut) {
            // The given instance is stored without cloning, so edits made through this entity
            // change the caller's object.
            Shortcut = shortcut;
        }
    }
}
