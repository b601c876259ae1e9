/*
 * Registers class-wide preview key-down and key-up handlers on every Window, so keys pressed in
 * any window of the app pass through this class. On Escape, it climbs the visual tree from the
 * key's source and focuses the nearest ContentControl ancestor that has a default focused element.
 * Alt+F4 gets Handled set to false. Key-up is caught but does nothing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Plugins.Pendant.Core
{
    public class PendantKeyboardManager
    {
        public KeyEventHandler PreviewKeyDownEventHandler { get; private set; }
        public KeyEventHandler PreviewKeyUpEventHandler { get; private set; }

        public PendantKeyboardManager()
        {
            // Registration happens only outside design time.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Initialize();
            }
        }

        private void Initialize()
        {
            PreviewKeyDownEventHandler = CatchPreviewKeyDown;
            PreviewKeyUpEventHandler = CatchPreviewKeyUp;

            // The final true makes the handler run even for events already marked handled.
            EventManager.RegisterClassHandler(typeof(Window),
                UIElement.PreviewKeyDownEvent,
                PreviewKeyDownEventHandler, true);

            EventManager.RegisterClassHandler(typeof(Window),
                UIElement.PreviewKeyUpEvent,
                PreviewKeyUpEventHandler, true);
        }

        /// <summary>
        /// Recursive: a ContentControl without a default element becomes the new starting point, so
        /// the search keeps climbing. Cancel buttons and Windows return false so Escape keeps its
        /// normal effect. With no ContentControl ancestor, Escape is swallowed.
        /// </summary>
        private void FocusParentDefaultElementForEscapeKey(object originalSource, out bool argsHandled)
        {
            if (originalSource is Button && ((Button)originalSource).IsCancel)
            {
                argsHandled = false;
                return;
            }

            if (originalSource is Window)
            {
                argsHandled = false;
                return;
            }

            ContentControl parent = Common.Helpers.Methods.HelperMethods.FindVisualParent<ContentControl>(originalSource as DependencyObject);

            if (parent != null)
            {
                FrameworkElement component = parent.GetValue(Common.Helpers.AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

                if (component != null)
                {
                    component.Focus();
                    argsHandled = true;
                }
                else
                {
                    FocusParentDefaultElementForEscapeKey(parent, out argsHandled);
                }
            }
            else
            {
                argsHandled = true;
            }
        }

        private void CatchPreviewKeyDown(object sender, KeyEventArgs args)
        {
            // While Alt is held WPF reports Key.System and puts the real key in SystemKey.
            var inputKey = args.Key == Key.System ? args.SystemKey : args.Key;

            if (inputKey.Equals(Key.F4))
            {
                // Exact match: Ctrl+Alt+F4 does not qualify.
                if (args.KeyboardDevice.Modifiers.Equals(ModifierKeys.Alt))
                {
                    args.Handled = false;
                }
            }

            if (inputKey.Equals(Key.Escape))
            {
                bool handled = true;
                FocusParentDefaultElementForEscapeKey(args.OriginalSource, out handled);
                args.Handled = handled;
            }
        }

        private void CatchPreviewKeyUp(object sender, KeyEventArgs args)
        {

        }
    }
}
