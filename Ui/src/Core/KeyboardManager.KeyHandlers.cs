using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers;
using Common.Helpers.Methods;
using Common.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using Ui.Abstract;
using Ui.Models;
using Ui.ViewModels;
using System.Windows;
using Ui.Views;

namespace Ui.Core {
	public partial class KeyboardManager: IControlActionEventPublisher, IControlsUpdatedEventSubscriber {

		#region === Constructors ===

		static KeyboardManager() {
			syncRoot = new object();
		}

		/// <summary>
		/// When e.Data is true the key collections are emptied; when false they are refilled, so
		/// shortcut detection follows the user input state.
		/// </summary>
		private void ControlKeysAvailabilityChanged(object sender, Common.EventArgs.EventArgs<bool> e) {
			if (e.Data) {
				ClearKeyCollections();
			} else {
				FillKeyCollections();
			}
		}

        #endregion

		public void RegisterAllCommands(Dictionary<CompositeID, ICommand> commands) {
			lock (syncRoot) {
				foreach (var command in commands) {
					if (!DefaultGestures.ContainsKey(command.Key)) {
                        string.Format(Ui.Properties.Texts.Texts_KeyboardShortcutUnknownControlId_Text, pmControls.GetControlName(command.Key));
					}
					RegisteredCommands.Add(command.Key, command.Value);
				}
			}
		}

		/// <summary>
		/// Blocks the calling thread, polling every 100 ms until the view model is registered in
		/// SimpleIoc. It never returns if that registration never happens.
		/// </summary>
		private void WaitForPmControls() {
			while (!SimpleIoc.Default.IsRegistered<CommonTextInputViewModel>()) {
				System.Threading.Thread.Sleep(100);
			}
			SimpleIoc.Default.GetInstance<CommonTextInputViewModel>().UserInputStateChanged += ControlKeysAvailabilityChanged;
		}

#if FOREIGN_LICENSE_MANAGER
		// Another design's module licence check (LicenseManager.CheckStateWithResult), which this
		// program does not have; nothing calls this: out of the build.
		/// <summary>
		/// Only gestures whose required module passes the license check are set. Unlicensed ones
		/// are skipped, not cleared.
		/// </summary>
		private void UpdateKeyMap() {
			foreach (var shortcutInfo in keyboardShortcuts) {
				if (!LicenseManager.CheckStateWithResult(shortcutInfo.Value.ModuleRequired)) {
					continue;
				}
				RegisterShortcut(shortcutInfo.Key, shortcutInfo.Value.Gesture);
			}
		}
#endif

		/// <summary>
		/// handled is always false, so Escape keeps routing after focus moves. Cancel buttons and
		/// windows are left alone so they still get Escape.
		/// </summary>
		private static void ResetFocus(object source, out bool handled) {
			Button button = source as Button;
			if (button != null && button.IsCancel) {
				handled = false;
				return;
			}

			if (source is Window) {
				handled = false;
				return;
			}

			ContentControl parentContentControl = HelperMethods.FindVisualParent<ContentControl>(source as DependencyObject);
			if (parentContentControl == null) {
				handled = false;
				return;
			}

			FrameworkElement defaultFocusedElement = parentContentControl.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;
			if (defaultFocusedElement == null) {
				// This ContentControl has no default element, so the search continues from it to
				// the next ContentControl up the visual tree.
				ResetFocus(parentContentControl, out handled);
				return;
			}

			defaultFocusedElement.Focus();
			handled = false;
		}

		private void OnButtonPressed(object sender, KeyEventArgs args) {
			Key key;
			// Alt combinations arrive as Key.System, and the real key is in SystemKey.
			if (args.Key == Key.System) {
				key = args.SystemKey;
			} else {
				key = args.Key;
			}

			// Alt+F4 is left unhandled so the window can still close.
			if (key.Equals(Key.F4) && args.KeyboardDevice.Modifiers.Equals(ModifierKeys.Alt)) {
				args.Handled = false;
				return;
			}

			if (key.Equals(Key.Escape)) {
				// While a gesture is being edited, Escape goes to the editor instead of resetting
				// focus.
				if (visualState.IsEditingGesture) {
					args.Handled = false;
					return;
				}
				bool handled;
				ResetFocus(args.OriginalSource, out handled);
				args.Handled = handled;
				return;
			}

			if (!visualState.HotKeysAvailable) {
				return;
			}

			// A key from keyCommandIds or keyModifiers moves focus to the main window's background
			// grid. It is then recorded as pressed and marked handled.
			if (keyCommandIds.Keys.Contains(key)) {
				MainWindow mainWindow = sender as MainWindow;
				if (mainWindow != null) {
					mainWindow.GridMainWindowBackground.Focus();
				}
				ProcessKey(key, false, true);
				args.Handled = true;
				return;
			}

			if (keyModifiers.Keys.Contains(key)) {
				MainWindow window2 = sender as MainWindow;
				if (window2 != null) {
					window2.GridMainWindowBackground.Focus();
				}
				ProcessKey(key, true, true);
				args.Handled = true;
				return;
			}

			foreach (AnyKeyGesture pressedGesture in anyKeyGestures) {
				if (!pressedGesture.Key.Equals(key)) {
					continue;
				}

				ModifierKeys modifiers = pressedGesture.Modifiers;
				if (!modifiers.Equals(args.KeyboardDevice.Modifiers)) {
					continue;
				}

				// Normal gestures fire once per physical press because auto-repeat events are
				// ignored. HoldToRepeat gestures also run on every repeat.
				if (pressedGesture.Type == ShortcutActionType.Normal && !args.IsRepeat) {
					CompositeID buttonToPress = null;
					foreach (KeyValuePair<CompositeID, KeyboardShortcutInfo> shortcut in keyboardShortcuts) {
						if (!shortcut.Value.Gesture.Equals(pressedGesture)) {
							continue;
						}

						MainWindow mainWindow = sender as MainWindow;
						if (mainWindow != null) {
							mainWindow.GridMainWindowBackground.Focus();
						}

						ICommand command;
						if (RegisteredCommands.TryGetValue(shortcut.Key, out command) && command != null) {
							Logger.Log($"Gesture {pressedGesture} identified as {shortcut.Key}", Logger.Level.Debug, "");
							command.Execute(null);
							buttonToPress = null;
						} else {
							Logger.Log($"No command registered for gesture {pressedGesture} ({shortcut.Key})", Logger.Level.Warn, "");
							// Another shortcut of the same gesture may have one (Alt+P: jog feed max, preheat);
							// if none has, a button no panel shows is pressed as a panel button would.
							buttonToPress = buttonToPress ?? (ButtonShortcuts.Contains(shortcut.Key) ? shortcut.Key : null);
							continue;
						}
						break;
					}
					if (buttonToPress != null) {
						OnControlActionDone(new ControlAction(buttonToPress, 1));
					}
					// Only the first matching pressed gesture is processed.
					break;
				}

				if (pressedGesture.Type == ShortcutActionType.HoldToRepeat) {
					foreach (KeyValuePair<CompositeID, KeyboardShortcutInfo> shortcut in keyboardShortcuts) {
						if (!shortcut.Value.Gesture.Equals(pressedGesture)) {
							continue;
						}
						Logger.Log($"Gesture {pressedGesture} identified as {shortcut.Key}", Logger.Level.Debug, "");
						RegisteredCommands[shortcut.Key].Execute(null);
						break;
					}
				}
				break;
			}

			// Any key that reaches here is marked handled, even when no gesture matched.
			args.Handled = true;
		}

		private void OnButtonReleased(object sender, KeyEventArgs args) {
			if (!visualState.HotKeysAvailable) {
				return;
			}

			Key key;
			if (args.Key == Key.System) {
				key = args.SystemKey;
			} else {
				key = args.Key;
			}

			// A release is marked handled only when it ended a tracked gesture.
			if (ReleaseKey(key)) {
				args.Handled = true;
			}
		}

		private void DetectKeyGesture(AnyKeyGesture gesture) {
			lock (syncRoot) {
				// A disabled shortcut leaves a gesture an enabled one uses (Alt+2: rapid rate minus and
				// the split toggle, Alt+X: cancel and plasma Z up).
				if (keyboardShortcuts.Any(shortcut => gesture.Equals(shortcut.Value.Gesture) && pmControls.IsEnabled(shortcut.Key))) {
					return;
				}
				if (anyKeyGestures.Contains(gesture)) {
					anyKeyGestures.Remove(gesture);
				}
			}
		}

		private void DetectNewKeyGesture(AnyKeyGesture gesture) {
			lock (syncRoot) {
				if (!anyKeyGestures.Contains(gesture)) {
					anyKeyGestures.Add(gesture);
				}
			}
		}
	}
}
