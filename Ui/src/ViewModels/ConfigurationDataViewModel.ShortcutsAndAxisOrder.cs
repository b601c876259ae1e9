#region Namespaces

#region .NET Namespaces

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using Shared.Models;

using CompositeID = Shared.Models.CompositeID;

#endregion

#region Partner Namespaces

using GalaSoft.MvvmLight;
using Common.EventArgs;
using Common.Helpers.Methods;
using Ui.Abstract;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration.Models;

#endregion

#endregion

namespace Ui.ViewModels
{
    /// <summary>
    /// This view model is used to bind the locally created configuration settings and push it to an instance of the service.
    /// 
    /// Changes to the configuration are made online instantly.
    /// </summary>
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Keyboard Shortcuts

        /// <summary>
        /// This takes the KeyDownEventArgs and builds the gesture text from the modifier keys and the key that are pressed down.
        /// Keys that cannot be used for a shortcut keep the text of the edit box, and Alt+F4 is passed on.
        /// </summary>
        /// <param name="e">Keyboard argument sent from the main view for keys that were being pressed down</param>
        internal void GestureEdit_OnPreviewKeyDown(KeyEventArgs e)
        {
            // Alt combinations arrive as Key.System with the real key in SystemKey, so reading
            // SystemKey here is what lets Alt+letter shortcuts be recorded at all.
            Key keyPressed = e.Key == Key.System ? e.SystemKey : e.Key;

            if (e.Key.Equals(Key.System))
            {
                if (keyPressed.Equals(Key.F4))
                {
                    // Leaving Alt+F4 unhandled lets the window close as usual instead of being
                    // recorded as a shortcut.
                    e.Handled = false;
                    return;
                }

                if (!PMConstants.AltShortcutKeysAvailable.ContainsKey(keyPressed))
                {
                    // The edit box text is kept here so that the key up of this unusable key can
                    // put the same text back.
                    _keyDownText = (e.Source as TextBox).Text;
                    e.Handled = true;
                    return;
                }
            }

            // This check runs for every key, including Alt keys that passed the Alt table, so a
            // key used with Alt must be in both tables.
            if (!PMConstants.ShortcutKeysAvailable.ContainsKey(keyPressed))
            {
                _keyDownText = (e.Source as TextBox).Text;
                e.Handled = true;
                return;
            }

            // Auto-repeat from a held key is swallowed so the shown gesture is not rebuilt again
            // and again while the key stays down.
            if (e.IsRepeat)
            {
                e.Handled = true;
                return;
            }

            // The text is rebuilt from scratch on each press, using the live modifier state and
            // the remembered key.
            _shortcutBuilder.Clear();

            bool isModifierKey = IsForbidden(keyPressed);

            // After a gesture has been completed, a new non-modifier key pressed with no modifiers
            // replaces the shown text with just that key's name.
            if (_isShortcutCompleted && keyPressed != _lastKey && Keyboard.Modifiers == ModifierKeys.None)
            {
                _shortcutText = keyPressed.ToString();
            }

            if (!isModifierKey)
            {
                // Only one non-modifier key is kept, so a later key replaces an earlier one in the
                // gesture.
                _lastKey = keyPressed;
            }
            else if (_isShortcutCompleted)
            {
                // A modifier pressed after completion starts a new gesture. The remembered key is
                // dropped unless it is still held, so holding it and then adding a modifier still
                // forms one combination.
                _isShortcutCompleted = false;

                if (!Keyboard.IsKeyDown(_lastKey))
                {
                    _lastKey = Key.None;
                }
            }

            // Modifiers are read from Keyboard.Modifiers rather than from the event, so the text
            // always lists every modifier held at this moment.
            if (Keyboard.Modifiers != ModifierKeys.None)
            {
                AddOnlyModifiers(_shortcutBuilder, Keyboard.Modifiers);
            }

            if (_lastKey != Key.None)
            {
                _shortcutBuilder.Append(_lastKey.ToString());
            }

            // Changes the actual gesture setting text box to the keys pressed
            SelectedGesture.GestureToEdit = _isShortcutCompleted ? _shortcutText : _shortcutBuilder.ToString();

            // Marking the event handled keeps the TextBox from typing the key itself.
            e.Handled = true;
        }

        /// <summary>
        /// This takes the KeyUpEventArgs and sets the main edit text box to the formatted keys that are still held down.
        /// Releasing the key of the gesture completes the gesture.
        /// </summary>
        /// <param name="e">Keyboard argument sent from the main view for when a key is released</param>
        internal void GestureEdit_OnPreviewKeyUp(KeyEventArgs e)
        {
            Key keyReleased = e.Key == Key.System ? e.SystemKey : e.Key;

            if (!PMConstants.ShortcutKeysAvailable.ContainsKey(keyReleased))
            {
                // Restores the text saved on key down and empties the saved value, so it is used
                // once only.
                SelectedGesture.GestureToEdit = _keyDownText;
                _keyDownText = string.Empty;

                e.Handled = true;
                return;
            }

            // Releasing the gesture's non-modifier key completes the gesture. The built text is
            // frozen, and later releases of modifiers no longer change it.
            if (keyReleased == _lastKey)
            {
                _isShortcutCompleted = true;
                _shortcutText = _shortcutBuilder.ToString();
            }

            // While the gesture is not yet completed, releasing a modifier rebuilds the text from
            // the modifiers that are still held.
            if (!_isShortcutCompleted)
            {
                _shortcutBuilder.Clear();

                if (Keyboard.Modifiers != ModifierKeys.None)
                {
                    AddOnlyModifiers(_shortcutBuilder, Keyboard.Modifiers);
                }

                if (_lastKey != Key.None)
                {
                    _shortcutBuilder.Append(_lastKey.ToString());
                }
            }

            SelectedGesture.GestureToEdit = _isShortcutCompleted ? _shortcutText : _shortcutBuilder.ToString();

            e.Handled = true;
        }

        /// <summary>
        /// Saves the keyboard shortcut of the selected gesture, or restores the gesture that was shown before editing.
        /// </summary>
        /// <param name="isCancelled">Indicates if the user is closing without saving</param>
        internal void SaveKeyboardShortcuts(bool isCancelled)
        {
            if (SelectedGesture == null)
            {
                return;
            }

            // On cancel, the text shown before editing is restored and the stored copy is cleared
            // for the next edit.
            if (isCancelled)
            {
                SelectedGesture.GestureToEdit = _gestureTextBeforeEdit;
                _gestureTextBeforeEdit = string.Empty;
                return;
            }

            bool gestureAccepted;
            GestureHelpers.SetGestureFromText(SelectedGesture, out gestureAccepted, true);

            // The single edited gesture is wrapped in a list so the same path serves changes to
            // many gestures.
            List<GestureInfo> gesturesToChange = new List<GestureInfo> { SelectedGesture };

            ChangeShortcuts(gesturesToChange);
        }

        /// <summary>
        /// Takes in a list of all of the gestures that must be changed and changes all of the shortcuts that exist for this gesture.
        /// </summary>
        /// <param name="gesturesToChange">List of all gestures to be changed</param>
        public void ChangeShortcuts(List<GestureInfo> gesturesToChange)
        {
            foreach (GestureInfo gestureSetting in gesturesToChange)
            {
                // For an existing entry only the gesture is replaced, so its other settings stay.
                // A new entry takes ModuleRequired from the gesture.
                if (this.ClientSettingsLocalCopy.Input.Shortcuts.ContainsKey(gestureSetting.ID))
                {
                    this.ClientSettingsLocalCopy.Input.Shortcuts[gestureSetting.ID] = new KeyboardShortcutInfo(gestureSetting.Gesture, this.ClientSettingsLocalCopy.Input.Shortcuts[gestureSetting.ID].ModuleRequired);
                }
                else
                {
                    this.ClientSettingsLocalCopy.Input.Shortcuts.Add(gestureSetting.ID, new KeyboardShortcutInfo(gestureSetting.Gesture, gestureSetting.ModuleRequired));
                }
            }
        }

        /// <summary>
        /// Turns all shortcut groups off when any is selected, otherwise turns all of them on.
        /// </summary>
        internal void ToggleAllShortcutGroups()
        {
            // If any group is selected, all groups are cleared. With none selected, the bitwise
            // complement of None sets every bit, which turns on all groups.
            if (_currentShortcutGroup != ShortcutGroup.None)
            {
                _currentShortcutGroup = ShortcutGroup.None;
            }
            else
            {
                _currentShortcutGroup = ~_currentShortcutGroup;
            }

            // Both names are raised because the shown group list depends on the mask.
            this.RaisePropertyChanged("SelectedShortcutMask");
            this.RaisePropertyChanged("ShortcutGroups");
        }

        /// <summary>
        /// Switches the given ShortcutGroup on or off in the currently selected shortcut groups.
        /// </summary>
        /// <param name="shortcutGroup">Enumeration value representing the group to be switched in the ShortcutGroup currently selected</param>
        internal void UpdateShortcutMask(object shortcutGroup)
        {
            ShortcutGroup group = (ShortcutGroup)shortcutGroup;

            // XOR flips only this group's bit and leaves the other groups as they are.
            _currentShortcutGroup ^= group;

            this.RaisePropertyChanged("SelectedShortcutMask");
            this.RaisePropertyChanged("ShortcutGroups");
        }

        #endregion

        #region Axis Move Order

        /// <summary>
        /// This selects the axis to be moved within the list of axes that may be moved in the given View and loads it into
        /// the display variable for the view.
        /// </summary>
        /// <param name="selectedIndex">Index of the selected axis in the move order, -1 when nothing is selected</param>
        internal void MoveAxisSelected(object selectedIndex)
        {
            int index = (int)selectedIndex;

            // An index of -1 comes when the list clears its selection. In that case the previous
            // index and axis are kept.
            if (index > -1)
            {
                this._selectedAxisOrderIndex = index;
                this.AxisToMove = this.AxisMoveOrder[this._selectedAxisOrderIndex];
            }

            this.RaisePropertyChanged("AxisToMove");
            this.RaisePropertyChanged("MoveAxis1");
            this.RaisePropertyChanged(nameof(AxisOrderCanMoveUp));
            this.RaisePropertyChanged(nameof(AxisOrderCanMoveDown));
        }

        /// <summary>
        /// Moves the selected axis from one place in the move order to an index lower from where it was. This will result in the axis moving a little
        /// faster during the initial move order of each new G-Code program.
        /// </summary>
        /// <param name="parameter">UI element from the view representing the axis order list box object</param>
        internal void MoveAxisUp(object parameter)
        {
            ListBox moveOrderList = (ListBox)parameter;
            HelperMethods.Swap(this.AxisMoveOrder, this._selectedAxisOrderIndex, this._selectedAxisOrderIndex - 1);
            // The stored index follows the moved item, so repeated presses keep moving the same
            // axis.
            this._selectedAxisOrderIndex--;
            // The ListBox selection is set directly so the view highlights the axis in its new
            // place.
            moveOrderList.SelectedIndex = this._selectedAxisOrderIndex;

            this.AxisToMove = this.AxisMoveOrder[this._selectedAxisOrderIndex];
            // The prep move string is rewritten after every move, so the server settings always
            // match the list order.
            this.ServerSettingsLocalCopy.Server.PrepMoveOrder = this.MakePrepMoveStringFromAxisOrderList();

            this.RaisePropertyChanged("AxisToMove");
            this.RaisePropertyChanged("MoveAxis1");
        }

        /// <summary>
        /// Moves the selected axis from one place in the move order to an index higher from where it was. This will result in the axis moving a little
        /// slower during the initial move order of each new G-Code program.
        /// </summary>
        /// <param name="parameter">UI element from the view representing the axis order list box object</param>
        internal void MoveAxisDown(object parameter)
        {
            ListBox moveOrderList = (ListBox)parameter;
            HelperMethods.Swap(this.AxisMoveOrder, this._selectedAxisOrderIndex, this._selectedAxisOrderIndex + 1);
            // The stored index follows the moved item, so repeated presses keep moving the same
            // axis.
            this._selectedAxisOrderIndex++;
            moveOrderList.SelectedIndex = this._selectedAxisOrderIndex;

            this.AxisToMove = this.AxisMoveOrder[this._selectedAxisOrderIndex];
            // The prep move string is rewritten after every move, so the server settings always
            // match the list order.
            this.ServerSettingsLocalCopy.Server.PrepMoveOrder = this.MakePrepMoveStringFromAxisOrderList();

            this.RaisePropertyChanged("AxisToMove");
            this.RaisePropertyChanged("MoveAxis1");
        }

        /// <summary>
        /// Creates a string from the axis IDs in the order of the AxisMoveOrder ListBox
        /// </summary>
        /// <returns>String value representing the order of the ListBox</returns>
        private string MakePrepMoveStringFromAxisOrderList()
        {
            StringBuilder prepMove = new StringBuilder();

            foreach (AxisOrderItem axis in this.AxisMoveOrder)
            {
                // IDs are joined with no separator in list order. For example, axes with IDs X, Z
                // and Y give "XZY".
                prepMove.Append(axis.ID);
            }

            return prepMove.ToString();
        }

        #endregion

        #region Utility Command Handlers

        /// <summary>
        /// Clears the G-Code cache when this is allowed and publishes the control action.
        /// </summary>
        internal void ClearGCodeCache()
        {
            // Nothing is set or published while the button is disabled.
            if (!BtnClearGCodeCacheEnabled)
            {
                return;
            }

            // The cache clear is set locally with value 1 before the same action and value are
            // published to subscribers.
            _pmControls.SetValue(PMID.BtnClearGCodeCacheId, 1d);

            this.RaisePropertyChanged("BtnClearGCodeCacheEnabled");

            global::Common.Helpers.Methods.ExtensionMethods.Raise(ControlActionDone, this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnClearGCodeCacheId, 1d)));
        }

        /// <summary>
        /// Replaces the jog steps of the client settings and keeps the selected jog step as the last selected one.
        /// </summary>
        /// <param name="jogSteps">Jog steps to use</param>
        /// <param name="markAsChanged">Indicates whether the configuration is flagged as changed</param>
        private void ApplyJogSteps(IEnumerable<JogStep> jogSteps, bool markAsChanged = true)
        {
            if (markAsChanged)
            {
                IsChanged = true;
            }

            // Clear followed by AddRange replaces the contents in place, so holders of the same
            // list object see the new steps.
            ClientSettingsLocalCopy.System.JogSteps.Clear();
            ClientSettingsLocalCopy.System.JogSteps.AddRange(jogSteps);
            // The current selected jog increment is stored after the list is replaced, so it
            // becomes the last selected step.
            ClientSettingsLocalCopy.System.LastSelectedJogStep = SelectedJogIncrementValue;
        }

        #endregion
    }
}
