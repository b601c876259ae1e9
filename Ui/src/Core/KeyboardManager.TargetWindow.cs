/*
 * Routes preview key presses and releases from a WPF window to shortcut targets. Each event passes
 * a chain of early-exit filters, has its modifier keys folded into a CMDModifiers value, and is
 * looked up in a key-to-CompositeID dictionary whose id indexes a second dictionary of shortcut
 * settings. A match calls the SetTargetControl delegate given to the constructor, and the matched
 * settings entry decides whether the event is marked handled. Both handlers also call SetBtnColor
 * over a fixed list of control ids. The two dictionaries are shared with the constructor's caller
 * and guarded by one lock object, which SubscribeControlsUpdated also takes when it empties them.
 */
using Ui.Abstract;
using Ui.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using ColorPickerLib.Controls;
using Shared.Models;
using Keyboard = System.Windows.Input.Keyboard;
using Shared;
using Shared.Enumerations;
using Shared.Core;

namespace Ui.Core
{
	/// <summary>
	/// This manager class manages the keyboard and maps specified keys to UI controls, exposing supported operations as Backend commands.
	/// </summary>
	public partial class KeyboardManager : IControlActionEventPublisher, IControlsUpdatedEventSubscriber
	{
        /// <summary>
        /// Target frame
        /// </summary>
        private Window TargetFrame { get; set; }

        /// <summary>
        /// Method to set target control delegate
        /// </summary>
        private Func<CompositeID, ICommand> SetTargetControl { get; set; }

        /// <summary>
        /// Locked object
        /// </summary>
        private object LockedObject { get; set; }

        /// <summary>
        /// Modifiers
        /// </summary>
		private CMDModifiers Modifiers { get; set; }

        /// <summary>
		/// Close display Command_ prefix
		/// </summary>
		private const String FORM_CLOSURE_COMMAND_PREFIX = "Command_";

        /// <summary>
        /// Keyboard Short Cut Info 
        /// </summary>
        private Dictionary<CompositeID, KeyboardShortcutInfo> KeyboardShortCutInfoCollection { get; set; }

        /// <summary>
        /// Keyboard short cut keys used for external observers
        /// </summary>
        private Dictionary<Key, CompositeID> KeyboardShortCutKeysCollection { get; set; }

        /// <summary>
        /// COnstructor
        /// </summary>
        /// <param name="targetFrame"></param>
        /// <param name="keyboardShortCutInfoCollection"></param>
        /// <param name="keyboardShortCutKeysCollection"></param>
        /// <param name="setTargetControlAnDefaultsSetter"></param>
        public KeyboardManager(Window targetFrame, Dictionary<CompositeID, KeyboardShortcutInfo> keyboardShortCutInfoCollection, Dictionary<Key, CompositeID> keyboardShortCutKeysCollection, Func<CompositeID, ICommand> setTargetControlAnDefaultsSetter)
		{
            // Both key handlers and SubscribeControlsUpdated synchronize on this object, so it
            // must exist before RegisterKeyboardHandler is called.
            LockedObject = new object();
            // The dictionary references are stored as given, not copied, so the caller's later
            // changes are seen here and SubscribeControlsUpdated empties the caller's instances.
            // Every CompositeID value in the key dictionary must also be a key in the info
            // dictionary, or the indexer lookups in the handlers throw KeyNotFoundException.
            KeyboardShortCutInfoCollection = keyboardShortCutInfoCollection;
            KeyboardShortCutKeysCollection = keyboardShortCutKeysCollection;
			TargetFrame = targetFrame;
            // Invoked with the CompositeID of a matched shortcut; what happens to the target
            // control is decided entirely by the caller's delegate.
            SetTargetControl = setTargetControlAnDefaultsSetter;
		}

		#region Keyboard event
		/// <summary>
		/// Register keyboard handler
		/// </summary>
		public void RegisterKeyboardHandler()
		{
            // The handlers are attached to the window's runtime type, so they run for every window
            // of that type, not only TargetFrame. Passing true makes them run even for events
            // another handler already marked handled. Preview events tunnel, so these run before
            // the focused control sees the key.
            EventManager.RegisterClassHandler(TargetFrame.GetType(), Keyboard.PreviewKeyDownEvent, new KeyEventHandler(OnApplicationKeyDown), true);
            // Releases use the same kind of registration, so they pass the same filters and the
            // same lookup as presses.
            EventManager.RegisterClassHandler(TargetFrame.GetType(), Keyboard.PreviewKeyUpEvent, new KeyEventHandler(OnApplicationKeyUp), true);
		}

		/// <summary>
		/// Handle application key down
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="eventArgs">The event arguments</param>
		private void OnApplicationKeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Leaves the key to the button when it arrives through a Button and is Escape, or
            // Enter on a cancel button, unless the source element is named
            // btnUseSimulationFeedPrimary (compared ignoring case). Example: Escape through a
            // Button from a source named okButton returns here, while the same key from
            // btnUseSimulationFeedPrimary continues. The cast assumes the original source is a
            // FrameworkElement.
            if (sender is Button && !String.Equals(((FrameworkElement)eventArgs.OriginalSource).Name, "btnUseSimulationFeedPrimary", StringComparison.InvariantCultureIgnoreCase) &&
                    (
                        (eventArgs.Key == Key.Enter && ((Button)sender).IsCancel) || eventArgs.Key == Key.Escape
                    )
                )
            {
                // Returning without setting Handled lets the key continue unchanged to the
                // control.
                return;
            }

            // Keys typed into a ColorTextBox never reach shortcut matching or the SetBtnColor
            // calls below.
            if (eventArgs.OriginalSource is ColorTextBox)
            {
                return;
            }

            // Only the letters A, B, C, U, V and W are left to an IOrderablePercentBar source. Any
            // other key from it still goes on to shortcut matching.
            if( eventArgs.OriginalSource is IOrderablePercentBar 
                && 
                (
                    eventArgs.Key == Key.A || eventArgs.Key == Key.B || eventArgs.Key == Key.C ||
                    eventArgs.Key == Key.U || eventArgs.Key == Key.V || eventArgs.Key == Key.W
                )
               )
            {
                return;
            }

            // Arrow keys are never treated as shortcuts, whatever has focus, so controls and focus
            // navigation keep them.
            if (eventArgs.Key == Key.Left || eventArgs.Key == Key.Right || eventArgs.Key == Key.Down || eventArgs.Key == Key.Up)
            {
                return;
            }

            // The class handler can fire for any window of the registered type, but key events are
            // ignored whenever TargetFrame itself is not visible.
            if (!TargetFrame.IsVisible)
            {
                return;
            }

            // Only Control and Alt are collected at this point. Shift and Windows are added after
            // the matching loop inside the lock, so the loop compares Control/Alt only, while the
            // dispatch check further down sees all four.
            CMDModifiers modifiers = CMDModifiers.None;
            if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {
                modifiers = modifiers | CMDModifiers.Control;
            }

            if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                modifiers = modifiers | CMDModifiers.Alt;
            }

            
            // The calls are joined with &&, so evaluation stops at the first call that returns
            // false. The ids after it are not passed to SetBtnColor on that key press. Each id is
            // paired with one fixed three-number value shared across related groups, such as the
            // nineteen macro buttons 02 to 20.
            bool returnVal = SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro02 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro03 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro04 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro05 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro06 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro07 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro08 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro09 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro10 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro11 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro12 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro13 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro14 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro15 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro16 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro17 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro18 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro19 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnExecuteMacro20 }, 255, 69, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogIncCycleStepSwitcher }, 255, 140, 0) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnSetTorch }, 0, 191, 255) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnProbeStart }, 0, 191, 255) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnSetArcOkUsed }, 0, 191, 255) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.OxyBtnSetTorch }, 0, 191, 255) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnCalculateTimeId }, 165, 128, 200) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnLockFroSroId }, 238, 199, 97) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnGCodeNextContourId }, 47, 74, 93) &&
            SetBtnColor(this, new CompositeID {PMID = PMID.BtnGCodeExecuteLineId }, 47, 74, 93) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnSetActiveMotorsAll }, 115, 76, 173) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnVoltageDesiredMinus }, 163, 233, 51) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnVoltageDesiredPlus }, 163, 233, 51) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnCuttingFeedMinus }, 163, 233, 51) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.PlasmaBtnCuttingFeedPlus }, 163, 233, 51) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnGenericActionConfirmationId }, 119, 181, 254) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockX }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockY }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockZ }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockA }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockB }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockC }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockU }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockV }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnJogLockW }, 204, 92, 92) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogX }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogY }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogZ }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogA }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogB }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogC }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogU }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogV }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnInvertedAnalogJogW }, 128, 0, 128) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnHoldRunForward }, 216, 191, 216) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnHoldRunReverse }, 216, 191, 216) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnUseSimulationFeedPrimary }, 126, 185, 246) &&
            SetBtnColor(this, new CompositeID { PMID = PMID.BtnUseSimulationFeedAlternate }, 126, 185, 246);



            // While Alt is held WPF reports Key.System and puts the real key in SystemKey, so the
            // shortcut lookups below read that key instead.
            Key pressedKey = eventArgs.Key == Key.System ? eventArgs.SystemKey : eventArgs.Key;

            // Held while the dictionaries are read, so SubscribeControlsUpdated cannot clear them
            // in the middle of a lookup.
            lock (LockedObject)
            {
                // With no shortcut settings loaded, the matching loop is skipped, but the lookup
                // further down still runs against the key dictionary.
                if (KeyboardShortCutInfoCollection.Count > 0)
                {
                    // Matches are only collected: the shared dictionaries keep their entries, so
                    // the lookup below still finds the pressed key's mapping.
                    List<Key> keysWithSubscribeIds = new List<Key>();

                    // Iterates all mapped keys because a match made while modifiers are held also
                    // compares the configured Modifiers of that key's shortcut.
                    foreach (Key key in KeyboardShortCutKeysCollection.Keys)
                    {
                        if (modifiers != CMDModifiers.None)
                        {
                            // Requires exact equality of the modifier sets: a shortcut configured
                            // for Control does not match Control+Alt.
                            if (key == eventArgs.Key && modifiers == KeyboardShortCutInfoCollection[KeyboardShortCutKeysCollection[key]].Modifiers)
                            {
                                keysWithSubscribeIds.Add(key);
                            }
                        }
                        else
                        {
                            // With neither Control nor Alt held, any mapped key equal to the
                            // pressed key matches, whatever its configured modifiers are.
                            if (key == eventArgs.Key)
                            {
                                keysWithSubscribeIds.Add(key);
                            }
                        }
                    }
                }

                // Added only now, so the trace line and the dispatch check below include Shift and
                // Windows.
                if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    modifiers = modifiers | CMDModifiers.Shift;
                }

                if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Windows))
                {
                    modifiers = modifiers | CMDModifiers.Windows;
                }

                // Traces the source element, the raw key and the full modifier set. Under Alt the
                // logged key is Key.System rather than the real key.
                Logger.LogMessage("KeyboardManager.OnApplicationKeyDown", Logger.Level.TRACE, "Key: " + eventArgs.OriginalSource + "_" + eventArgs.Key.ToString() + ", Modifier(s): " + modifiers.ToString());

                // WPF reports F10 as Key.System with the real key in SystemKey, so F10 is tested
                // through SystemKey. An F10 press never reaches the shortcut lookup in the else
                // branch.
                if (eventArgs.SystemKey == Key.F10)
                {
                    // Do not allow to close the window in case of Shift key press
                    if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        // Marks the event handled so ordinary handlers on the focused element do
                        // not receive Shift+F10.
                        eventArgs.Handled = true;
                    }
                    else
                    {
                        // Without Shift, the window closes only when the element that received the
                        // key has a name starting with the Command_ prefix. For any other source,
                        // F10 is left unhandled here. The cast assumes a FrameworkElement source.
                        if (((FrameworkElement)eventArgs.OriginalSource).Name.StartsWith(FORM_CLOSURE_COMMAND_PREFIX))
                        {
                            TargetFrame.Close();
                        }
                    }
                }
                else
                {
                    // The lookup uses pressedKey, so an Alt combination is matched by its real key
                    // rather than Key.System.
                    if (KeyboardShortCutKeysCollection.ContainsKey(pressedKey))
                    {
                        var targetControlId = KeyboardShortCutKeysCollection[pressedKey];

                        // Auto-repeat from a held key fires the target at most once per press.
                        // Repeats still reach the Handled assignment below.
                        if (!eventArgs.IsRepeat)
                        {
                            // With no modifiers held, the shortcut fires even if it is configured
                            // with modifiers. With any held, they must equal the configured set
                            // exactly. Example: for F5 configured with Control, F5 alone fires,
                            // Ctrl+F5 fires, and Ctrl+Shift+F5 does not.
                            if ((modifiers == CMDModifiers.None || (modifiers != CMDModifiers.None && KeyboardShortCutInfoCollection[targetControlId].Modifiers == modifiers)))
                            {
                                SetTargetControl(targetControlId);
                            }
                        }

                        // Set on every press of a mapped key, including repeats and presses whose
                        // modifiers did not match. A shortcut with RepeatCMDODisallowed true
                        // therefore keeps the key from the focused control's ordinary handlers;
                        // when it is false, Handled is set to false.
                        eventArgs.Handled = KeyboardShortCutInfoCollection[targetControlId].RepeatCMDODisallowed;
                    }
                }
            }
		}

		/// <summary>
		/// Handle application key up
		/// </summary>
		/// <param name="sender">The sender</param>
        /// <param name="eventArgs">The event arguments</param>
		private void OnApplicationKeyUp(object sender, KeyEventArgs eventArgs)
        {
            // Same filters as on key down, in the same order, so a key that was skipped on its way
            // down is also skipped on release.
            if (sender is Button && !String.Equals(((FrameworkElement)eventArgs.OriginalSource).Name, "btnUseSimulationFeedPrimary", StringComparison.InvariantCultureIgnoreCase) &&
                (
                    (eventArgs.Key == Key.Enter && ((Button)sender).IsCancel) || eventArgs.Key == Key.Escape
                )
            )
            {
                return;
            }

            if (eventArgs.OriginalSource is ColorTextBox)
            {
                return;
            }

            if (eventArgs.OriginalSource is IOrderablePercentBar
                && 
                (
                    eventArgs.Key == Key.A || eventArgs.Key == Key.B || eventArgs.Key == Key.C ||
                    eventArgs.Key == Key.U || eventArgs.Key == Key.V || eventArgs.Key == Key.W
                ) 
               )
            {
                return;
            }

            if (eventArgs.Key == Key.Left || eventArgs.Key == Key.Right || eventArgs.Key == Key.Down || eventArgs.Key == Key.Up)
            {
                return;
            }

            if (!TargetFrame.IsVisible)
            {
                return;
            }

            // On release all four modifiers are collected before anything else, unlike key down,
            // where Shift and Windows are added later.
            CMDModifiers modifiers = CMDModifiers.None;
            if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                modifiers = modifiers | CMDModifiers.Shift;
            }

            if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {
                modifiers = modifiers | CMDModifiers.Control;
            }

            if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                modifiers = modifiers | CMDModifiers.Alt;
            }

            if (Keyboard.PrimaryDevice.Modifiers.HasFlag(ModifierKeys.Windows))
            {
                modifiers = modifiers | CMDModifiers.Windows;
            }

            // Each call is a separate statement, so every call runs regardless of the others'
            // results. Null is passed where key down passes this; the ids and values match the key
            // down list.
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro02 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro03 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro04 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro05 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro06 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro07 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro08 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro09 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro10 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro11 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro12 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro13 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro14 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro15 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro16 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro17 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro18 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro19 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnExecuteMacro20 }, 255, 69, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogIncCycleStepSwitcher }, 255, 140, 0);
            SetBtnColor(null, new CompositeID { PMID = PMID.PlasmaBtnSetTorch }, 0, 191, 255);
            SetBtnColor(null, new CompositeID { PMID = PMID.PlasmaBtnProbeStart }, 0, 191, 255);
            SetBtnColor(null, new CompositeID { PMID = PMID.PlasmaBtnSetArcOkUsed }, 0, 191, 255);
            SetBtnColor(null, new CompositeID { PMID = PMID.OxyBtnSetTorch }, 0, 191, 255);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnCalculateTimeId }, 165, 128, 200);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnLockFroSroId }, 238, 199, 97);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnGCodeNextContourId }, 47, 74, 93);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnGCodeExecuteLineId }, 47, 74, 93);
            SetBtnColor(null, new CompositeID
            {
                PMID = PMID.BtnSetActiveMotorsAll
            }, 115, 76, 173);
            SetBtnColor(null, new CompositeID { PMID = PMID.PlasmaBtnVoltageDesiredMinus }, 163, 233, 51);
            SetBtnColor(null, new CompositeID { PMID = PMID.PlasmaBtnVoltageDesiredPlus }, 163, 233, 51);
            SetBtnColor(null, new CompositeID { PMID = PMID.PlasmaBtnCuttingFeedMinus }, 163, 233, 51);
            SetBtnColor(null, new CompositeID
            {
                PMID = PMID.PlasmaBtnCuttingFeedPlus
            }, 163, 233, 51);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnGenericActionConfirmationId }, 119, 181, 254);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockX }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockY }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockZ }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockA }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockB }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockC }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockU }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockV }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnJogLockW }, 204, 92, 92);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogX }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogY }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogZ }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogA }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogB }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogC }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogU }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogV }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnInvertedAnalogJogW }, 128, 0, 128);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnHoldRunForward }, 216, 191, 216);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnHoldRunReverse }, 216, 191, 216);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnUseSimulationFeedPrimary }, 126, 185, 246);
            SetBtnColor(null, new CompositeID { PMID = PMID.BtnUseSimulationFeedAlternate }, 126, 185, 246);

            // As on key down, an Alt combination's real key is in SystemKey.
            Key pressedKey = eventArgs.Key == Key.System ? eventArgs.SystemKey : eventArgs.Key;

            // Same lock as key down and SubscribeControlsUpdated, so a release cannot read the
            // dictionaries while they are being cleared.
            lock (LockedObject)
            {
                if (KeyboardShortCutInfoCollection.Count > 0)
                {
                    List<Key> keysWithSubscribeIds = new List<Key>();

                    // Here the loop sees Shift and Windows too, because they were already added to
                    // modifiers above.
                    foreach (Key key in KeyboardShortCutKeysCollection.Keys)
                    {
                        if (modifiers != CMDModifiers.None)
                        {
                            if (key == eventArgs.Key && modifiers == KeyboardShortCutInfoCollection[KeyboardShortCutKeysCollection[key]].Modifiers)
                            {
                                keysWithSubscribeIds.Add(key);
                            }
                        }
                        else
                        {
                            if (key == eventArgs.Key)
                            {
                                keysWithSubscribeIds.Add(key);
                            }
                        }
                    }
                }

                // Unlike key down, this trace is written before any F10 test, since release has no
                // F10 branch.
                Logger.LogMessage("KeyboardManager.OnApplicationKeyUp", Logger.Level.TRACE, "Key: " + eventArgs.OriginalSource + "_" + eventArgs.Key.ToString() + ", Modifier(s): " + modifiers.ToString());
            
                // On release, F10 goes through the ordinary lookup like any other key.
                if (KeyboardShortCutKeysCollection.ContainsKey(pressedKey))
                {
                    var targetControlId = KeyboardShortCutKeysCollection[pressedKey];

                    // A shortcut with no configured modifiers fires only on key down. One with
                    // modifiers fires here when the held set equals the configured set exactly, so
                    // it can reach SetTargetControl on both press and release. Example: Ctrl+F5
                    // configured as Control and released while Control is still down fires here.
                    if (KeyboardShortCutInfoCollection[targetControlId].Modifiers != CMDModifiers.None)
                    {
                        if( KeyboardShortCutInfoCollection[targetControlId].Modifiers == modifiers)
                        {
                            SetTargetControl(targetControlId);
                        }
                    }

                    // As on key down, Handled follows RepeatCMDODisallowed for any mapped key,
                    // whether or not the shortcut fired.
                    eventArgs.Handled = KeyboardShortCutInfoCollection[targetControlId].RepeatCMDODisallowed;
                }
            }
		}
		#endregion

		#region IControlsUpdatedEventSubscriber
		/// <summary>
		/// Subscribe to the Controls Updated event
		/// </summary>
		/// <param name="eventArgs">The event arguments</param>
        public void SubscribeControlsUpdated(Common.EventArgs.EventArgs<HashSet<CompositeID>> eventArgs)
        {
            // Taken so clearing cannot interleave with a handler that is iterating or indexing the
            // dictionaries. A foreach over a Dictionary that is cleared mid-loop throws.
            lock (LockedObject)
            {
                // Both dictionaries are the caller's instances, so they are emptied for the caller
                // too. Until they are refilled, no key maps to a shortcut, and only the filters
                // and SetBtnColor calls still run on key events.
                KeyboardShortCutInfoCollection.Clear();
                KeyboardShortCutKeysCollection.Clear();
            }
        }
		#endregion IControlsUpdatedEventSubscriber
	}
}
