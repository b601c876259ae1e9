/*
 * Keeps a keyboard shortcut map in step with the client settings, the loaded module and each
 * control's enabled state, and turns key presses into control actions.
 * InitializeShortcutNameCollection builds keyboardShortcuts from the user's shortcuts plus the
 * defaults, filtered by module. RegisterShortcut then binds each entry: press-and-release keys go
 * into keyCommandIds, and other gestures go to the gesture detectors. ProcessKey tracks held
 * shortcut keys in pressedKeys and held modifiers in pressedSpecialKeys, and publishes a
 * ControlAction with data 1 on press and 0 on release. Most of this state is changed under
 * syncRoot, and held keys are released before the maps that the release path reads are cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Input;
using Common;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32.SafeHandles;
using Shared.Core;
using Shared.Enumerations;
using Shared.Helpers;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.ViewModels;
using Control = System.Windows.Controls.Control;
using Application = System.Windows.Application;
using CurrentLocale = Ui.Properties.Resources;
using Point = System.Windows.Point;

// ReSharper disable ForCanBeConvertedToForeach
// ReSharper disable LocalizableElement

namespace Ui.Core
{
    public partial class KeyboardManager : IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GestureInfo GetGestureInfo(CompositeID controlId, string parentId, ShortcutGroup group)
        {
            // A control with no default shortcut gets an unbound gesture (Key.None, no modifiers,
            // Press) that is valid for all modules. RegisterShortcut skips Key.None, so such a
            // gesture never binds a key.
            if (Ui.Constants.PMConstants.DefaultKeyboardShortcuts.TryGetValue(controlId, out KeyboardShortcutInfo info) == false)
                info = new KeyboardShortcutInfo(new AnyKeyGesture(Key.None, ModifierKeys.None, Common.Collections.ShortcutActionType.Press),ModuleType.All);

            // Both tooltip texts are looked up by appending "_TT" to the id, one for the parent
            // and one for the control itself.
            return new GestureInfo(controlId, info, SimpleIoc.Default.GetInstance<LocalizationManager>().GetString(parentId + "_TT"), SimpleIoc.Default.GetInstance<LocalizationManager>().GetString(controlId + "_TT"), group);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsModulePartOfSupportedModules(ModuleType supportedControlModules)
        {
            // NONE is excluded explicitly because HasFlag with a zero value always returns true.
            // Without this check every shortcut would match while no module is loaded. ALL passes
            // for any loaded module (as in OnControlsUpdated): the module types
            // carry bits of their own (Plasma = Plasma6Axis + bit 30) that ALL does not hold.
            return visualState.LoadedModule != ModuleType.Unknown &&
                   (supportedControlModules.Equals(ModuleType.All) || supportedControlModules.HasFlag(visualState.LoadedModule));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClientSettingsUpdated(object sender, EventArgs e)
        {
            // The map is rebuilt before the keys are rebound because RegisterShortcuts reads
            // keyboardShortcuts. The binding itself runs on a new task that has to take syncRoot,
            // so on that other thread it starts only after this lock is released.
            lock (syncRoot)
            {
                InitializeShortcutNameCollection();
                InitializeKeysCollections();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeKeysCollections()
        {
            ClearKeyCollections();
            FillKeyCollections();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillKeyCollections()
        {
            // Returns without waiting, so callers can't count on the keys being registered when
            // this method returns.
            HelperMethods.StartNewTask(new Action(RegisterShortcuts), null);
        }

        /// <summary>
        /// Binds the key of every shortcut of the loaded module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterShortcuts()
        {
            // Holding syncRoot keeps keyboardShortcuts from being rebuilt by OnControlsUpdated or
            // OnClientSettingsUpdated while it is enumerated here.
            lock (syncRoot)
            {
                foreach (KeyValuePair<CompositeID, KeyboardShortcutInfo> keyValuePair in keyboardShortcuts)
                    RegisterShortcut(keyValuePair.Key, keyValuePair.Value.Gesture);
            }
        }

        /// <summary>
        /// Follows the user input state, then builds the shortcut map and binds its keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyKeyBindings()
        {
            // Runs before the rebuild because RegisterShortcut returns without binding anything
            // while pmControls.ControlsUsed is empty.
            WaitForPmControls();
            OnClientSettingsUpdated(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearKeyCollections()
        {
            ReleaseHeldKeys();

            // The mapping is cleared only after ReleaseHeldKeys. The release
            // path indexes this dictionary by key, so clearing it first would make those lookups
            // fail.
            keyCommandIds.Clear();
            anyKeyGestures.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseHeldKeys()
        {
            // Modifiers are released before shortcut keys. Each ReleaseKey runs the release path,
            // which changes only pressedKeys and pressedSpecialKeys, so enumerating keyModifiers
            // and keyCommandIds here stays valid. A key that isn't held publishes nothing.
            lock (syncRoot)
            {
                foreach (Key key in keyModifiers.Keys)
                    ReleaseKey(key);
                foreach (Key key in keyCommandIds.Keys)
                    ReleaseKey(key);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterShortcut(CompositeID compositeId, AnyKeyGesture gesture)
        {
            // Nothing is bound until the module has reported the controls it uses.
            // ProcessPressAndReleaseShortcut also checks membership in that set.
            if (pmControls.ControlsUsed.Count <= 0)
                return;

            // A missing gesture or Key.None, such as the fallback from GetGestureInfo, leaves the
            // control unbound.
            if (gesture == null || gesture.Key == Key.None)
                return;

            // Press-and-release gestures go into keyCommandIds and drive ProcessKey. Every other
            // type, Press included, goes to the gesture detectors.
            switch (gesture.Type)
            {
                case Common.Collections.ShortcutActionType.PressAndRelease:
                    ProcessPressAndReleaseShortcut(compositeId, gesture);
                    break;
                default:
                    ProcessPressShortcut(compositeId, gesture);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessPressAndReleaseShortcut(CompositeID compositeId, AnyKeyGesture gesture)
        {
            // Only a control the module uses takes its key: the jog keys of axes no module uses
            // (U, V, W) would otherwise take the keys of other shortcuts (Ctrl+W, Alt+F).
            if (pmControls.IsEnabled(compositeId) && pmControls.ControlsUsed.Contains(compositeId))
            {
                // The first control registered for a key keeps it. A later control with the same
                // key is ignored; it neither replaces the first nor throws from Add.
                if (keyCommandIds.ContainsKey(gesture.Key))
                    return;

                keyCommandIds.Add(gesture.Key, compositeId);
                return;
            }

            // A disabled control's key is released before it is unmapped, for the same reason: the
            // release path looks up this mapping. A key that another control keeps stays mapped.
            if (keyCommandIds.TryGetValue(gesture.Key, out CompositeID mappedId) == false || mappedId.Equals(compositeId) == false)
                return;

            // Releasing through ProcessKey publishes a data 0 action for the control while the
            // mapping still exists.
            if (pressedKeys.Contains(gesture.Key))
                ReleaseKey(gesture.Key);

            keyCommandIds.Remove(gesture.Key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessPressShortcut(CompositeID compositeId, AnyKeyGesture gesture)
        {
            // Which detector runs depends only on whether the control is currently enabled.
            if(pmControls.IsEnabled(compositeId) == false)
                DetectKeyGesture(gesture);
            else
                DetectNewKeyGesture(gesture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnControlsUpdated(object sender, Common.EventArgs.EventArgs<HashSet<CompositeID>> e)
        {
            // Update collections every time a control is enabled/disabled.
            lock (syncRoot)
            {
                // e.Data holds the ids whose state changed. Each button that has a shortcut is
                // passed to RegisterShortcut, which binds or unbinds it according to its current
                // enabled state.
                foreach (CompositeID controlId in e.Data)
                {
                    // A module change only rebuilds keyboardShortcuts; no key is rebound at this
                    // point.
                    if (controlId.Equals(PMID.CurrentModuleTypeId))
                    {
                        InitializeShortcutNameCollection();
                        continue;
                    }

                    if (controlId.ControlType.Equals(PMControlType.Button) == false ||
                        keyboardShortcuts.TryGetValue(controlId, out KeyboardShortcutInfo shortcutInfo) == false)
                        continue;
                    // Shortcuts for other modules are skipped; ModuleType.All matches whichever
                    // module is loaded.
                    if (shortcutInfo.ModuleRequired.Equals(ModuleType.All) == false &&
                        shortcutInfo.ModuleRequired.HasFlag(visualState.LoadedModule) == false)
                        continue;
                    RegisterShortcut(controlId, shortcutInfo.Gesture);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeShortcutNameCollection()
        {
            IDictionary<CompositeID, KeyboardShortcutInfo> shortcutCollection;

            // With no user shortcuts, the default table is used as it is.
            if (pmControls.ClientSettings.Input.Shortcuts.IsEmpty())
                shortcutCollection = Ui.Constants.PMConstants.DefaultKeyboardShortcuts;
            else
            {
                shortcutCollection = pmControls.ClientSettings.Input.Shortcuts;

                // shortcutCollection is the settings' own Shortcuts dictionary, so missing
                // defaults are written into it, and a user entry wins over the default for the
                // same id. For example, user {A} with defaults {A, B} gives the user's A and the
                // default B.
                foreach (KeyValuePair<CompositeID, KeyboardShortcutInfo> keyValuePair in Ui.Constants.PMConstants.DefaultKeyboardShortcuts)
                {
                    if (shortcutCollection.ContainsKey(keyValuePair.Key))
                        continue;

                    // Add missing default shortcuts
                    shortcutCollection[keyValuePair.Key] = keyValuePair.Value;
                }
            }

            // The map is rebuilt from scratch, so shortcuts that belong only to a previously
            // loaded module drop out.
            keyboardShortcuts.Clear();

            foreach (KeyValuePair<CompositeID, KeyboardShortcutInfo> keyValuePair in shortcutCollection)
            {
                if (IsModulePartOfSupportedModules(keyValuePair.Value.ModuleRequired) == false)
                    continue;

                keyboardShortcuts[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessKey(Key key, bool isModifier, bool isDown)
        {
            
            // The whole key state machine runs under one lock. isGesturePending is true while any
            // shortcut key is held. Every key in pressedKeys must be in keyCommandIds, and every
            // held modifier must be in keyModifiers, because both dictionaries are indexed
            // directly below.
            lock (syncRoot)
            {
                ControlAction cmd = new ControlAction();
                bool commandAdded = false;

                if (isDown)
                {
                    // An auto-repeat key-down for a key already held, or a key with no
                    // press-and-release binding, changes nothing and returns below.
                    if (isModifier == false)
                    {
                        // Shortcut key pressed
                        if (keyCommandIds.Keys.Contains(key) && !pressedKeys.Contains(key) )
                        {
                            pressedKeys.Add(key);
                            isGesturePending = true;
                            commandAdded = true;
                        }
                    }
                    else
                    {
                        // Modifier key pressed
                        if (!pressedSpecialKeys.Contains(key))
                        {
                            pressedSpecialKeys.Add(key);
                            commandAdded = true;
                        }
                    }

                    // A down event that changed no state publishes nothing.
                    if (commandAdded == false)
                        return;

                    // A modifier pressed while no shortcut key is held only records the modifier;
                    // its flag joins the action once a shortcut key goes down.
                    if (isGesturePending == false)
                        return;
                    
                    // Process complete command
                    foreach (Key shortcutKey in pressedKeys)
                    {
                        // Add action
                        cmd.SetControlId(keyCommandIds[shortcutKey]);
                        // A single cmd instance is reused and published once per held shortcut key
                        // with data 1, with the flags of all held modifiers OR-ed in. Example:
                        // with Shift held, pressing J (mapped to X) gives X, 1, Shift; pressing
                        // Ctrl next gives X, 1, Shift|Ctrl again.
                        cmd.SetData(1);

                        foreach (Key modifierKey in pressedSpecialKeys)
                        {
                            // Add modifier
                            cmd.SetModifierActionOverMouse(cmd.GetModifierActionOverMouse() | keyModifiers[modifierKey]);
                        }

                        // The log names the key that triggered the event, once for each published
                        // action.
                        Logger.LogMessage(
                            (isModifier ? string.Concat(CurrentLocale.KeyPressed, " = '", key, "'") : string.Concat(CurrentLocale.KeyDown, " = '", key, "'")), Logger.Level.Info);
                        OnControlActionDone(cmd);
                    }
                    return;
                }

                if (isModifier)
                {
                    // Modifier key released
                    if (pressedSpecialKeys.Contains(key))
                    {
                        pressedSpecialKeys.Remove(key);
                        commandAdded = true;
                    }

                    if (commandAdded == false)
                        return;

                    // Releasing a modifier while a shortcut key is held publishes each held key
                    // again as pressed (data 1) with the remaining modifiers. In the example
                    // above, releasing Ctrl gives X, 1, Shift.
                    if (isGesturePending == false)
                        return;

                    foreach (Key shortcutKey in pressedKeys)
                    {
                        cmd.SetControlId(keyCommandIds[shortcutKey]);
                        cmd.SetData(1);

                        foreach (Key modifierKey in pressedSpecialKeys)
                        {
                            // Add modifier
                            cmd.SetModifierActionOverMouse(cmd.GetModifierActionOverMouse() | keyModifiers[modifierKey]);
                        }

                        Logger.LogMessage(string.Concat(CurrentLocale.KeyPressed, " = '", key, "'"), Logger.Level.Info);
                        OnControlActionDone(cmd);
                    }
                    return;
                }

                // Shortcut key released
                if (pressedKeys.Contains(key) == false)
                    return;

                // Only held keys get here; a key-up for an unbound or unheld key has already
                // returned. The release is published as data 0 with the modifiers still held,
                // before the key is forgotten. For example, J up with Shift held gives X, 0,
                // Shift.
                cmd.SetControlId(keyCommandIds[key]);
                cmd.SetData(0);

                foreach (Key modifierKey in pressedSpecialKeys)
                {
                    // Add modifier
                    cmd.SetModifierActionOverMouse(cmd.GetModifierActionOverMouse() | keyModifiers[modifierKey]);
                }

                Logger.LogMessage(string.Concat(CurrentLocale.KeyUp, " = '", key, "'"), Logger.Level.Info);
                OnControlActionDone(cmd);

                pressedKeys.Remove(key);
                // isGesturePending is cleared only when the last shortcut key goes up. With two
                // keys held, later modifier changes therefore still publish the key that remains.
                if (pressedKeys.Count == 0)
                    isGesturePending = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReleaseKey(Key key)
        {
            // Returns true when the key was held and a release was published. Shortcut keys are
            // checked before modifiers.
            bool foundKey = false;

            if(pressedKeys.Contains(key))
            {
                // Releases a held key by running the normal release path, so subscribers get a
                // release action before the key is forgotten. The lock in ProcessKey is
                // re-entrant, so calling this while already holding it does not deadlock.
                ProcessKey(key, false, false);
                foundKey = true;
            }
            else if(pressedSpecialKeys.Contains(key))
            {
                // A held modifier is released as a modifier, which publishes any held shortcut
                // keys again without its flag.
                ProcessKey(key, true, false);
                foundKey = true;
            }
            return foundKey;
        }
    }
}
