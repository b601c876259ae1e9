/*
 * Builds the client's default keyboard shortcut table and sets up a keyboard manager around it.
 * The table maps each action ID to a key, a modifier and a display group. The constructor first
 * resolves shared client state from the SimpleIoc container and builds its own copy of the default
 * table. It then fills each entry's editable text and creates the empty lookup collections. Next
 * it hooks key down and key up on every WPF Window. It ends by starting ApplyKeyBindings. That
 * order means every field and handler is assigned before key events or the binding step can reach
 * them.
 */
#region

using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Shared.Enumerations;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers.Methods;
using Ui.Models;
using Ui.ViewModels;
using Key = System.Windows.Input.Key;
using Keyboard = System.Windows.Input.Keyboard;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;

#endregion

namespace Ui.Core
{
    /// <summary>
    ///     Manages keyboard shortcuts for the client.
    /// </summary>
    public partial class KeyboardManager : IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Constructor

        /// <summary>
        ///     Creates the default shortcut table; PMConstants.DefaultKeyboardShortcuts is built from it.
        /// </summary>
        internal static Dictionary<CompositeID, GestureInfo> CreateDefaultGestures()
        {
            // The dictionary initializer adds each entry with Add, so a repeated CompositeID key
            // throws ArgumentException here and the constructor fails with it. Each entry uses the
            // same CompositeID as both the dictionary key and the GestureInfo's first argument, so
            // an ID looked up in the table always matches the ID stored inside it. Only the
            // six-axis jog entries pass ShortcutActionType.PressAndRelease explicitly. Every other
            // entry takes whatever defaults Gesture supplies for the omitted arguments. Every call
            // builds fresh GestureInfo objects, so changes a caller makes to one table don't show
            // up in a table from a separate call.
            return new Dictionary<CompositeID, GestureInfo>
            {
                { PMConstants.ToggleRapids1, new GestureInfo(PMConstants.ToggleRapids1, new Gesture(Key.D1, ModifierKeys.Alt), ShortcutGroup.RapidRate) },
                { PMConstants.ToggleRapids2, new GestureInfo(PMConstants.ToggleRapids2, new Gesture(Key.D2, ModifierKeys.Alt), ShortcutGroup.RapidRate) },
                { PMConstants.ToggleRapids3, new GestureInfo(PMConstants.ToggleRapids3, new Gesture(Key.D3, ModifierKeys.Alt), ShortcutGroup.RapidRate) },
                { PMConstants.ToggleRapids4, new GestureInfo(PMConstants.ToggleRapids4, new Gesture(Key.D4, ModifierKeys.Alt), ShortcutGroup.RapidRate) },

                { PMConstants.JogXPositiveGestureId, new GestureInfo(PMConstants.JogXPositiveGestureId, new Gesture(Key.Right, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogXNegativeGestureId, new GestureInfo(PMConstants.JogXNegativeGestureId, new Gesture(Key.Left, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogYPositiveGestureId, new GestureInfo(PMConstants.JogYPositiveGestureId, new Gesture(Key.Up, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogYNegativeGestureId, new GestureInfo(PMConstants.JogYNegativeGestureId, new Gesture(Key.Down, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogZPositiveGestureId, new GestureInfo(PMConstants.JogZPositiveGestureId, new Gesture(Key.Q, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogZNegativeGestureId, new GestureInfo(PMConstants.JogZNegativeGestureId, new Gesture(Key.A, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogWPositiveGestureId, new GestureInfo(PMConstants.JogWPositiveGestureId, new Gesture(Key.W, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogWNegativeGestureId, new GestureInfo(PMConstants.JogWNegativeGestureId, new Gesture(Key.S, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogUPositiveGestureId, new GestureInfo(PMConstants.JogUPositiveGestureId, new Gesture(Key.E, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogUNegativeGestureId, new GestureInfo(PMConstants.JogUNegativeGestureId, new Gesture(Key.D, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogVPositiveGestureId, new GestureInfo(PMConstants.JogVPositiveGestureId, new Gesture(Key.R, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },
                { PMConstants.JogVNegativeGestureId, new GestureInfo(PMConstants.JogVNegativeGestureId, new Gesture(Key.F, ModifierKeys.None, Common.Collections.ShortcutActionType.PressAndRelease), ShortcutGroup.Axis) },

                { PMConstants.ToggleTouch1, new GestureInfo(PMConstants.ToggleTouch1, new Gesture(Key.D5, ModifierKeys.Alt), ShortcutGroup.Axis) },
                { PMConstants.ToggleTouch2, new GestureInfo(PMConstants.ToggleTouch2, new Gesture(Key.D6, ModifierKeys.Alt), ShortcutGroup.Axis) },
                { PMConstants.ToggleTouch3, new GestureInfo(PMConstants.ToggleTouch3, new Gesture(Key.D7, ModifierKeys.Alt), ShortcutGroup.Axis) },
                { PMConstants.ToggleTouch4, new GestureInfo(PMConstants.ToggleTouch4, new Gesture(Key.D8, ModifierKeys.Alt), ShortcutGroup.Axis) },
                { PMConstants.ToggleTouch5, new GestureInfo(PMConstants.ToggleTouch5, new Gesture(Key.D9, ModifierKeys.Alt), ShortcutGroup.Axis) },
                { PMConstants.ToggleTouch6, new GestureInfo(PMConstants.ToggleTouch6, new Gesture(Key.D0, ModifierKeys.Alt), ShortcutGroup.Axis) },

                { PMConstants.NewFile, new GestureInfo(PMConstants.NewFile, new Gesture(Key.N, ModifierKeys.Control), ShortcutGroup.File) },
                { PMConstants.OpenFile, new GestureInfo(PMConstants.OpenFile, new Gesture(Key.O, ModifierKeys.Control), ShortcutGroup.File) },
                { PMConstants.SaveFile, new GestureInfo(PMConstants.SaveFile, new Gesture(Key.S, ModifierKeys.Control), ShortcutGroup.File) },
                { PMConstants.FeedHoldRequest, new GestureInfo(PMConstants.FeedHoldRequest, new Gesture(Key.H, ModifierKeys.Control), ShortcutGroup.GCode) },
                { PMConstants.CancelRequest, new GestureInfo(PMConstants.CancelRequest, new Gesture(Key.X, ModifierKeys.Alt), ShortcutGroup.GCode) },
                { PMConstants.CycleStart, new GestureInfo(PMConstants.CycleStart, new Gesture(Key.F5, ModifierKeys.Control), ShortcutGroup.GCode) },
                { PMConstants.StartCode, new GestureInfo(PMConstants.StartCode, new Gesture(Key.F5), ShortcutGroup.GCode) },
                { PMConstants.GotoLine, new GestureInfo(PMConstants.GotoLine, new Gesture(Key.G, ModifierKeys.Control), ShortcutGroup.GCode) },
                { PMConstants.Disable, new GestureInfo(PMConstants.Disable, new Gesture(Key.D, ModifierKeys.Control), ShortcutGroup.GCode) },
                { PMConstants.ToggleBlockDelete, new GestureInfo(PMConstants.ToggleBlockDelete, new Gesture(Key.OemQuestion), ShortcutGroup.GCode) },
                { PMConstants.ToggleRapidOverride, new GestureInfo(PMConstants.ToggleRapidOverride, new Gesture(Key.R), ShortcutGroup.GCode) },
                { PMConstants.RunFromLine, new GestureInfo(PMConstants.RunFromLine, new Gesture(Key.R, ModifierKeys.Control), ShortcutGroup.GCode) },
                { PMConstants.ToggleOptionalStop, new GestureInfo(PMConstants.ToggleOptionalStop, new Gesture(Key.P), ShortcutGroup.GCode) },

                { PMConstants.JogFeedUp, new GestureInfo(PMConstants.JogFeedUp, new Gesture(Key.F, ModifierKeys.Alt), ShortcutGroup.Jogging) },
                { PMConstants.JogFeedDown, new GestureInfo(PMConstants.JogFeedDown, new Gesture(Key.V, ModifierKeys.Alt), ShortcutGroup.Jogging) },
                { PMConstants.JogFeedMax, new GestureInfo(PMConstants.JogFeedMax, new Gesture(Key.P, ModifierKeys.Alt), ShortcutGroup.Jogging) },
                { PMConstants.JogFeedMin, new GestureInfo(PMConstants.JogFeedMin, new Gesture(Key.M, ModifierKeys.Alt), ShortcutGroup.Jogging) },
                { PMConstants.ToggleJog, new GestureInfo(PMConstants.ToggleJog, new Gesture(Key.J, ModifierKeys.Control), ShortcutGroup.Machine) },

                { PMConstants.ToggleProbing, new GestureInfo(PMConstants.ToggleProbing, new Gesture(Key.P, ModifierKeys.Control), ShortcutGroup.Machine) },

                { PMConstants.ToggleSpindleCw, new GestureInfo(PMConstants.ToggleSpindleCw, new Gesture(Key.C, ModifierKeys.Control), ShortcutGroup.Spindle) },
                { PMConstants.ToggleSpindleCcw, new GestureInfo(PMConstants.ToggleSpindleCcw, new Gesture(Key.W, ModifierKeys.Control), ShortcutGroup.Spindle) },
                { PMConstants.StopSpindle, new GestureInfo(PMConstants.StopSpindle, new Gesture(Key.S, ModifierKeys.Alt), ShortcutGroup.Spindle) },
                { PMConstants.NormalizeSpindle, new GestureInfo(PMConstants.NormalizeSpindle, new Gesture(Key.F3), ShortcutGroup.Spindle) },
                { PMConstants.DecrementSpindle, new GestureInfo(PMConstants.DecrementSpindle, new Gesture(Key.OemComma), ShortcutGroup.Spindle) },
                { PMConstants.IncrementSpindle, new GestureInfo(PMConstants.IncrementSpindle, new Gesture(Key.OemPeriod), ShortcutGroup.Spindle) },
                { PMConstants.ToggleHoldOnWarning, new GestureInfo(PMConstants.ToggleHoldOnWarning, new Gesture(Key.H, ModifierKeys.Alt), ShortcutGroup.Spindle) },

                { PMConstants.ProbingSlowDown, new GestureInfo(PMConstants.ProbingSlowDown, new Gesture(Key.OemOpenBrackets), ShortcutGroup.Probing) },
                { PMConstants.ProbingSpeedUp, new GestureInfo(PMConstants.ProbingSpeedUp, new Gesture(Key.OemCloseBrackets), ShortcutGroup.Probing) },
                { PMConstants.ProbingReset, new GestureInfo(PMConstants.ProbingReset, new Gesture(Key.OemBackslash, ModifierKeys.Control), ShortcutGroup.Probing) },
                { PMConstants.ToggleClearance, new GestureInfo(PMConstants.ToggleClearance, new Gesture(Key.D, ModifierKeys.Alt), ShortcutGroup.Probing) },

                { PMConstants.StartMacro1, new GestureInfo(PMConstants.StartMacro1, new Gesture(Key.D1, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro2, new GestureInfo(PMConstants.StartMacro2, new Gesture(Key.D2, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro3, new GestureInfo(PMConstants.StartMacro3, new Gesture(Key.D3, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro4, new GestureInfo(PMConstants.StartMacro4, new Gesture(Key.D4, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro5, new GestureInfo(PMConstants.StartMacro5, new Gesture(Key.D5, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro6, new GestureInfo(PMConstants.StartMacro6, new Gesture(Key.D6, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro7, new GestureInfo(PMConstants.StartMacro7, new Gesture(Key.D7, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro8, new GestureInfo(PMConstants.StartMacro8, new Gesture(Key.D8, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro9, new GestureInfo(PMConstants.StartMacro9, new Gesture(Key.D9, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro10, new GestureInfo(PMConstants.StartMacro10, new Gesture(Key.D0, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro11, new GestureInfo(PMConstants.StartMacro11, new Gesture(Key.OemSemicolon, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro12, new GestureInfo(PMConstants.StartMacro12, new Gesture(Key.OemOpenBrackets, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro13, new GestureInfo(PMConstants.StartMacro13, new Gesture(Key.OemCloseBrackets, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro14, new GestureInfo(PMConstants.StartMacro14, new Gesture(Key.OemQuotes, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro15, new GestureInfo(PMConstants.StartMacro15, new Gesture(Key.OemTilde, ModifierKeys.Control), ShortcutGroup.Macro) },
                { PMConstants.StartMacro16, new GestureInfo(PMConstants.StartMacro16, new Gesture(Key.OemComma, ModifierKeys.Control), ShortcutGroup.Macro) },

                { PMConstants.JogDown, new GestureInfo(PMConstants.JogDown, new Gesture(Key.D, ModifierKeys.Control), ShortcutGroup.Jogging) },

                { PMConstants.TogglePlasmaArcVoltageControl, new GestureInfo(PMConstants.TogglePlasmaArcVoltageControl, new Gesture(Key.A, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.TogglePlasmaArc, new GestureInfo(PMConstants.TogglePlasmaArc, new Gesture(Key.T, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.TogglePlasmaHeightControl, new GestureInfo(PMConstants.TogglePlasmaHeightControl, new Gesture(Key.L, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.TogglePlasmaTorch, new GestureInfo(PMConstants.TogglePlasmaTorch, new Gesture(Key.I, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.PlasmaArcVoltageDown, new GestureInfo(PMConstants.PlasmaArcVoltageDown, new Gesture(Key.U, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.PlasmaArcVoltageUp, new GestureInfo(PMConstants.PlasmaArcVoltageUp, new Gesture(Key.Y, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.PlasmaZHeightDown, new GestureInfo(PMConstants.PlasmaZHeightDown, new Gesture(Key.Z, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.PlasmaZHeightUp, new GestureInfo(PMConstants.PlasmaZHeightUp, new Gesture(Key.X, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },
                { PMConstants.PlasmaRetractZ, new GestureInfo(PMConstants.PlasmaRetractZ, new Gesture(Key.O, ModifierKeys.Alt), ShortcutGroup.PlasmaWorkflow) },

                { PMConstants.ToggleOxygen, new GestureInfo(PMConstants.ToggleOxygen, new Gesture(Key.OemSemicolon, ModifierKeys.Alt), ShortcutGroup.OxyfuelWorkflow) },
                { PMConstants.TogglePreheat, new GestureInfo(PMConstants.TogglePreheat, new Gesture(Key.P, ModifierKeys.Alt), ShortcutGroup.OxyfuelWorkflow) },
                { PMConstants.ToggleOxyfuelNoTransferOrProbe, new GestureInfo(PMConstants.ToggleOxyfuelNoTransferOrProbe, new Gesture(Key.OemQuotes, ModifierKeys.Alt), ShortcutGroup.OxyfuelWorkflow) },

                { PMConstants.ToggleStart, new GestureInfo(PMConstants.ToggleStart, new Gesture(Key.M, ModifierKeys.Alt), ShortcutGroup.Machine) },
                { PMConstants.ToggleSplit, new GestureInfo(PMConstants.ToggleSplit, new Gesture(Key.D2, ModifierKeys.Alt), ShortcutGroup.FeedRate) },
                { PMConstants.ToggleOps, new GestureInfo(PMConstants.ToggleOps, new Gesture(Key.D3, ModifierKeys.Alt), ShortcutGroup.FeedRate) },

                { PMConstants.TransferItemCode, new GestureInfo(PMConstants.TransferItemCode, new Gesture(Key.K, ModifierKeys.Control), ShortcutGroup.File) },

                { PMConstants.OxyfuelLeadInBack, new GestureInfo(PMConstants.OxyfuelLeadInBack, new Gesture(Key.OemOpenBrackets, ModifierKeys.Alt), ShortcutGroup.OxyfuelWorkflow) },
                { PMConstants.OxyfuelLeadInForward, new GestureInfo(PMConstants.OxyfuelLeadInForward, new Gesture(Key.OemCloseBrackets, ModifierKeys.Alt), ShortcutGroup.OxyfuelWorkflow) },
                { PMConstants.SaveTemplateFile, new GestureInfo(PMConstants.SaveTemplateFile, new Gesture(Key.T, ModifierKeys.Control), ShortcutGroup.File) },
                { PMConstants.SetMachineCoordinatesToZero, new GestureInfo(PMConstants.SetMachineCoordinatesToZero, new Gesture(Key.G, ModifierKeys.Alt), ShortcutGroup.Axis) },

                { PMConstants.ProbingSlowDown1, new GestureInfo(PMConstants.ProbingSlowDown1, new Gesture(Key.D, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.ProbingSlowDown2, new GestureInfo(PMConstants.ProbingSlowDown2, new Gesture(Key.F, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.ProbingSlowDown3, new GestureInfo(PMConstants.ProbingSlowDown3, new Gesture(Key.G, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.ProbingSpeedUp1, new GestureInfo(PMConstants.ProbingSpeedUp1, new Gesture(Key.H, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.ProbingSpeedUp2, new GestureInfo(PMConstants.ProbingSpeedUp2, new Gesture(Key.J, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.ProbingSpeedUp3, new GestureInfo(PMConstants.ProbingSpeedUp3, new Gesture(Key.K, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.StopSlowDown1, new GestureInfo(PMConstants.StopSlowDown1, new Gesture(Key.Z, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.StopSlowDown2, new GestureInfo(PMConstants.StopSlowDown2, new Gesture(Key.X, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.StopSlowDown3, new GestureInfo(PMConstants.StopSlowDown3, new Gesture(Key.C, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.DefaultSlowDown1, new GestureInfo(PMConstants.DefaultSlowDown1, new Gesture(Key.T, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.DefaultSlowDown2, new GestureInfo(PMConstants.DefaultSlowDown2, new Gesture(Key.G, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.DefaultSlowDown3, new GestureInfo(PMConstants.DefaultSlowDown3, new Gesture(Key.B, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.DefaultSpeedUp1, new GestureInfo(PMConstants.DefaultSpeedUp1, new Gesture(Key.Y, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.DefaultSpeedUp2, new GestureInfo(PMConstants.DefaultSpeedUp2, new Gesture(Key.H, ModifierKeys.Shift), ShortcutGroup.Probing) },
                { PMConstants.DefaultSpeedUp3, new GestureInfo(PMConstants.DefaultSpeedUp3, new Gesture(Key.N, ModifierKeys.Shift), ShortcutGroup.Probing) }
            };
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="KeyboardManager"/> class.
        /// </summary>
        public KeyboardManager()
        {
            // Taken from the shared SimpleIoc container rather than created here, so this manager
            // works on the same ClientVisualState instance that other container users receive.
            // That type must be registered in the container before this constructor runs.
            visualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            // Resolved the same way as the visual state above, so PmControls must also be
            // registered before any KeyboardManager is built.
            pmControls = SimpleIoc.Default.GetInstance<PmControls>();

            // Each manager gets its own fresh table from CreateDefaultGestures. This assignment
            // must come before the loop below, which reads the defaults through DefaultGestures.
            defaultGestures = CreateDefaultGestures();

            // Sets the editable text on every default entry once, right after the table is created
            // and before any binding work starts.
            foreach (var gestureInfo in DefaultGestures.Values)
            {
                // Builds the text by joining the modifier name and the key name with no separator.
                // For example, JogXPositive uses ModifierKeys.None and Key.Right, giving
                // "NoneRight". NewFile uses Control and N, giving "ControlN". ToggleRapids1 uses
                // Alt and D1, giving "AltD1". Since ModifierKeys is a flags enum, a gesture with
                // several modifiers would first have its names joined by Enum.ToString, before the
                // key name is appended.
                gestureInfo.GestureToEdit = gestureInfo.Gesture.Modifiers.ToString() + gestureInfo.Gesture.Key.ToString();
            }

            // Starts empty; nothing in this constructor adds commands to it.
            registeredCommands = new Dictionary<CompositeID, ICommand>();
            // Starts as an empty list; the constructor registers no any-key gestures itself.
            anyKeyGestures = new List<AnyKeyGesture>();
            // Key-to-ID lookup that starts empty, so no key resolves to a command ID until
            // something fills it.
            keyCommandIds = new Dictionary<Key, CompositeID>();
            // Empty list of keys; being a List, it can hold the same Key more than once if added
            // twice.
            pressedSpecialKeys = new List<Key>();
            // Also empty at construction, and created before the preview key handlers are
            // registered below, so those handlers never find it unassigned.
            pressedKeys = new List<Key>();

            // Left and right variants of Shift map to the same ShiftKeyPressed value, and both
            // Ctrl keys map to CtrlKeyPressed. A handler therefore gets the same result whichever
            // side is pressed. Alt and the Windows keys have no entry, so a lookup for them finds
            // nothing in this map.
            keyModifiers = new Dictionary<Key, CMDModifiers>
            {
                {Key.LeftShift, PMConstants.ShiftKeyPressed},
                {Key.RightShift, PMConstants.ShiftKeyPressed},
                {Key.LeftCtrl, PMConstants.CtrlKeyPressed},
                {Key.RightCtrl, PMConstants.CtrlKeyPressed}
            };

            // Created empty here; the default gestures are kept in the separate defaultGestures
            // table and are not copied into this dictionary by the constructor.
            keyboardShortcuts = new Dictionary<CompositeID, KeyboardShortcutInfo>();

            // Keeps the update callback as a delegate in a property, so this instance can be
            // handed to whatever raises control updates.
            ControlsUpdatedEventHandler = OnControlsUpdated;
            // Stored the same way as the controls callback, so settings changes can reach
            // OnClientSettingsUpdated through this property.
            ClientSettingsUpdatedEventHandler = OnClientSettingsUpdated;
            // The delegate is created once and kept, so the same instance stored in
            // PreviewKeyDownHandler is the one registered with WPF below.
            PreviewKeyDownHandler = OnButtonPressed;
            // Like the key-down delegate, this single instance is the one passed to the key-up
            // registration that follows.
            PreviewKeyUpHandler = OnButtonReleased;

            // A class handler on Window runs for the preview key-down event of every Window
            // instance, including derived window types, not just one window. Passing true for
            // handledEventsToo makes it run even after another handler has marked the event
            // handled. WPF has no call to remove a class handler, so each KeyboardManager
            // constructed adds another permanent registration.
            EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewKeyDownEvent, PreviewKeyDownHandler, true);
            // Registered right after key-down, with the same all-windows and handled-events-too
            // behavior, so every press seen above also has its release seen here.
            EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewKeyUpEvent, PreviewKeyUpHandler, true);

            // Placed last, after every collection, mapping and handler above has been assigned, so
            // ApplyKeyBindings starts with all of them set. It is passed with a null second
            // argument, and the constructor returns without using any result from it.
            HelperMethods.StartNewTask(ApplyKeyBindings, null);
        }

        #endregion
    }
}
