#region Using

using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using Shared.Models;
using Ui.Models;
using System.Security.Cryptography;
using Shared.Enumerations;

#endregion

namespace Ui.Core
{
	/// <summary>
	/// Class centralizing all the logic related to
	/// keyboard shortcuts handling.
	/// </summary>
	public partial class KeyboardManager : Ui.Abstract.IControlActionEventPublisher, Ui.Abstract.IControlsUpdatedEventSubscriber
	{
        #region Fields

        /// <summary>
        /// Synchronization object shared by all instances.
        /// </summary>
        private static readonly object syncRoot;

        /// <summary>
        /// The visual state of the GUI. 
        /// </summary>
        private readonly Ui.ViewModels.ClientVisualState visualState;
        /// <summary>
        /// Set once at construction and never replaced; the manager reads registered controls
        /// through it.
        /// </summary>
        private readonly PmControls pmControls;

        /// <summary>
        /// The application's keyboard shortcuts.
        /// </summary>
        private readonly Dictionary<CompositeID, KeyboardShortcutInfo> keyboardShortcuts;

        /// <summary>
        /// List of 'AnyKeyGesture's, used to enforce devices feedback exclusion.
        /// </summary>
        private readonly List<AnyKeyGesture> anyKeyGestures;

        /// <summary>
        /// Dictionary grouping each key with a command's CompositeID.
        /// </summary>
        private readonly Dictionary<Key, CompositeID> keyCommandIds;

        /// <summary>
        /// Dictionary grouping each key with a command's modifiers.
        /// </summary>
        private readonly Dictionary<Key, CMDModifiers> keyModifiers;

        /// <summary>
        /// List of pressed special keys.
        /// </summary>
        private readonly List<Key> pressedSpecialKeys;

        /// <summary>
        /// List of pressed non-special keys.
        /// </summary>
        private readonly List<Key> pressedKeys;

        /// <summary>
        /// Flag that indicates whether any gesture 
        /// yet has to be captured.
        /// </summary>
        private bool isGesturePending;

        /// <summary>
        /// Dictionary grouping each possible key command's CompositeID 
        /// with an instance of GestureInfo.
        /// </summary>
        private readonly Dictionary<CompositeID, GestureInfo> defaultGestures;

        /// <summary>
        /// Dictionary grouping an ID with its corresponding ICommand.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> registeredCommands;

        /// <summary>
        /// The buttons of default shortcuts that no panel shows, so no command is registered for
        /// them: the shortcut presses the button as a panel button would.
        /// </summary>
        private static readonly HashSet<CompositeID> ButtonShortcuts = new HashSet<CompositeID> { PMID.BtnCancelId, PMID.BtnJogModeToggleId, PMID.BtnSetJogSpeedMaxId };
        #endregion  //Fields

        #region Events

        /// <summary>
        /// Event to be invoked when a ControlAction has
        /// been completed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        public event EventHandler<Common.EventArgs.EventArgs<Shared.Models.ControlAction>> ControlActionDone;

        /// <summary>
        /// Raises the <see cref="ControlActionDone"/> event.
        /// </summary>
        /// <param name="action">The completed ControlAction.</param>
        protected void OnControlActionDone(Shared.Models.ControlAction action)
        {
            // Copy the delegate to a local before the null check, so a subscriber removed on
            // another thread between the check and the call cannot leave a null delegate to
            // invoke.
            EventHandler<Common.EventArgs.EventArgs<Shared.Models.ControlAction>> temp = ControlActionDone;
            // With no subscribers the completed action is dropped, and no event arguments are
            // allocated.
            if (temp != null)
            {
                // Handlers run synchronously on the raising thread, in subscription order; an
                // exception thrown by one stops the rest and propagates to the caller.
                temp(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(action));
            }
        }

        #endregion  //Events

        #region Properties

        /// <summary>
        /// Handler for the update of the registered controls.
        /// </summary>
        public EventHandler<Common.EventArgs.EventArgs<HashSet<Shared.Models.CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Handler for an update of the client settings. It is exposed like the other handlers so
        /// subscribers can attach it, while only this class can assign it.
        /// </summary>
        public EventHandler ClientSettingsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Handler for a key going down.
        /// </summary>
        public KeyEventHandler PreviewKeyDownHandler { get; private set; }

        /// <summary>
        /// Handler for a key going up.
        /// </summary>
        public KeyEventHandler PreviewKeyUpHandler { get; private set; }

        /// <summary>
        /// Get the dictionary of default gestures.
        /// Can be used to set the gestures by default, or reset them.
        /// </summary>
        public Dictionary<CompositeID, GestureInfo> DefaultGestures 
        {
            // Returns the live dictionary rather than a copy, so callers that reset or set
            // gestures change the state this manager uses.
            get 
            {
                return defaultGestures;
            }
        }

        /// <summary>
        /// Gets registered commands.
        /// Useful in order to detect conflicts between pre-composed and user-composed states.
        /// </summary>
        public Dictionary<CompositeID, ICommand> RegisteredCommands 
        {
            get 
            {
                // Returns the live dictionary, not a snapshot; adding or removing entries through
                // it changes which commands this manager knows, so conflict checks see the same
                // state.
                return registeredCommands;
            }
        }
        #endregion  //Properties
    }
}
