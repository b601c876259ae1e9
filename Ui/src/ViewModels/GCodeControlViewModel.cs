/*
 * Backs a WPF G-code panel by mirroring controller values held in PmControls (file lines, line
 * count, next line to execute, button states) into bindable properties. It turns button presses,
 * keyboard shortcuts, drag-and-drop and typed MDI commands into ControlActionDone actions or
 * NotificationSent string keys. Incoming changes arrive in OnControlsUpdated, which moves the
 * next-to-execute marker; UpdatePropChange then re-raises the property names mapped to each
 * changed ID and, for the local line-number ID, runs the go-to-line command. The browsed line is a
 * 0-based cache, and CurStringNumber, CurStringNumberToShow (1-based) and SelectedCodeString set
 * one another. While the MDI box or this control takes text input, the KeyboardManager key
 * collections are cleared, and they are refilled afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Common.EventArgs;
using System.IO;
using Common.Helpers.Methods;
using Shared.Core;
using Ui.Abstract;
using Shared.Models;
using Ui.Constants;
using Ui.Helpers;
using Ui.Models;
using Ui.Core;
using Ui.Views;
using System.Windows.Data;

namespace Ui.ViewModels
{
    /// <summary>
    /// Bindings are refreshed only by explicit RaisePropertyChanged calls with property names as
    /// strings. Renaming a property therefore means updating those strings and the name lists in
    /// CreatePropChange.
    /// </summary>
    public class GCodeControlViewModel : GalaSoft.MvvmLight.ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Created once in the constructor from OnControlsUpdated and handed out by
        /// ControlsUpdatedEventHandler, so every subscriber gets the same delegate instance.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> controlsUpdatedEventHandler;
        private readonly PmControls pmControls;
        private readonly ClientVisualState clientVisualState;
        private readonly AccessControlViewModel accessCtlViewModel;
        private readonly KeyboardManager KeyboardManager;
        private readonly PreviewControlViewModel previewCtlViewModel;
        /// <summary>
        /// Maps a control ID to the names of the properties computed from it; UpdatePropChange
        /// raises PropertyChanged for each name when that ID changes.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> propChange;
        /// <summary>
        /// Button IDs mapped to their commands; built by CreateSetGCodeStringCommandsMap and
        /// registered with the KeyboardManager in the constructor.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> commandsMap;
        /// <summary>
        /// Holds only LocalStringNumberId mapped to GoToGCodeLineCommand, built by
        /// CreateCommandsMap; UpdatePropChange executes it with that control's current value.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> setGCodeStringCommandsMap;

        /// <summary>
        /// Backing field for MdiFocused; handlers set it false then true so that a change
        /// notification with true is always raised.
        /// </summary>
        private bool bMdiFocused;
        /// <summary>
        /// 0-based index of the line being browsed. It is written by the CurStringNumber setter and
        /// also directly by UpdateNextLineToExecute, which skips the setter's preview call.
        /// </summary>
        private int CurrentStringNumberCache;
        /// <summary>
        /// 0-based index of the line whose IsNextToExecute flag is set, kept so the flag can be
        /// cleared when the controller's next line moves.
        /// </summary>
        private int nextLineToExecuteCache;
        private string codeText;
        private GCodeString codeString;

        private ICommand mdiBoxLostFocusCommand;
        private ICommand mdiBoxChangedCommand;
        private ICommand mdiPreviewKeyDownCommand;
        private ICommand mdiBoxGotFocusCommand;
        private ICommand mdiBoxDropCommand;
        private ICommand toFirstLineCommand;
        private ICommand toM3UpCommand;
        private ICommand fastLineUpCommand;
        private ICommand oneLineUpCommand;
        private ICommand oneLineDownCommand;
        private ICommand fastLineDownCommand;
        private ICommand toM3DownCommand;
        private ICommand toLastLineCommand;
        private ICommand enterGCodeCommand;
        private ICommand loadGCodeCommand;
        private ICommand loadGCodeRecentCommand;
        private ICommand editGCodeCommand;
        private ICommand setGCodeButtonCommand;
        private ICommand closeGCodeCommand;
        private ICommand goToMdiCommand;
        private ICommand gcodeReverseRunCommand;
        private ICommand gcodeExecuteLineCommand;
        private ICommand goToGCodeLineCommand;
        private ICommand btnSetLineToExecuteCommand;
        private ICommand gcodeListBoxDropFileCommand;
        private ICommand gcodeRewindCommand;
        private ICommand reopenWithoutCachCmd;
        private ICommand setCurrentWindowInFocusCommand;

        /// <summary>
        /// Sent MDI commands, oldest first. A repeated command moves to the end, and the oldest
        /// entry is dropped once PMConstants.MaxSuggestionsCount entries are held.
        /// </summary>
        private readonly ObservableCollection<string> mdiHistory;

        /// <summary>
        /// Reads the G-code controls from the given controls; the button map goes to the keyboard
        /// shortcuts and the line number control moves the shown line.
        /// </summary>
        public GCodeControlViewModel(PmControls pmControls, ClientVisualState clientVisualState, AccessControlViewModel accessCtlViewModel, KeyboardManager keyboardManager, PreviewControlViewModel previewCtlViewModel)
        {
            this.pmControls = pmControls;
            this.clientVisualState = clientVisualState;
            this.accessCtlViewModel = accessCtlViewModel;
            this.KeyboardManager = keyboardManager;
            this.previewCtlViewModel = previewCtlViewModel;
            mdiHistory = new ObservableCollection<string>();
            // The order of these calls matters: each builder throws if the field it feeds is
            // already set, and the button map reads the command properties, which creates those
            // commands on first access.
            propChange = CreatePropChange();
            // commandsMap receives the button-ID map and setGCodeStringCommandsMap receives the
            // line-number map; each builder's guard checks the field it is assigned to.
            commandsMap = CreateSetGCodeStringCommandsMap();
            setGCodeStringCommandsMap = CreateCommandsMap();
            controlsUpdatedEventHandler = OnControlsUpdated;
            // Only the button map is registered with the keyboard manager; the line-number map is
            // driven from UpdatePropChange instead.
            keyboardManager.RegisterAllCommands(commandsMap);
        }

        #region Events

        /// <summary>
        /// Carries actions for the controller: a control ID with 1d for button presses, a 0-based
        /// line index, or MDI text under GCodeToEnterId.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Carries string keys such as "OpenFileDialog", "EditGCode" or "UpdateGCodeText" with no
        /// other data; payloads such as a dropped file name are stored in properties before the key
        /// is raised.
        /// </summary>
        public event EventHandler<EventArgs<string>> NotificationSent;

        #endregion // Events.

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return controlsUpdatedEventHandler; }
        }

        /// <summary>
        /// Used by GCodeRewindCommandProc; the other senders call ControlActionDone.Raise directly.
        /// </summary>
        private void SendControlAction(ControlAction action)
        {
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));
        }

        /// <summary>
        /// e.Data is the set of control IDs that changed. For the current-line ID, the
        /// next-to-execute marker and cache are moved first, so UpdatePropChange re-syncs the
        /// selection to the new line.
        /// </summary>
        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID propId in e.Data)
            {
                if (propId.Equals(PMID.CurStringNumberId)) UpdateNextLineToExecute();

                UpdatePropChange(propId);
            }

            // The navigation commands' rules read the line count; WPF re-queries them on input only.
            if (e.Data.Contains(PMID.TotalStringsCountId)) HelperMethods.RunInDispatcherThreadAsync(CommandManager.InvalidateRequerySuggested);

            // These enable flags depend on client state and on whether lines are loaded rather
            // than on one ID, so they are refreshed after every update.
            RaisePropertyChanged("GCodeFileName");
            RaisePropertyChanged("BtnLoadGCodeEnabled");
            RaisePropertyChanged("BtnLoadGCodeRecentEnabled");
            RaisePropertyChanged("BtnEditGCodeEnabled");
            RaisePropertyChanged("BtnCloseGCodeEnabled");
            RaisePropertyChanged("BtnGCodeGoToLineEnabled");
            RaisePropertyChanged("BtnSetLineToExecuteEnabled");
            RaisePropertyChanged("GCodeToEnterEnabled");
        }

        #region Commands

        public ICommand SetGcodeControlInFocusCommand
        {
            get
            {
                return setCurrentWindowInFocusCommand ??
                       (setCurrentWindowInFocusCommand =
                           new GalaSoft.MvvmLight.Command.RelayCommand<bool>((b) =>
                           {
                               // While ControlInput is true the KeyboardManager key collections
                               // stay cleared; passing false refills them. This is the same
                               // pairing the MDI box uses on GotFocus and LostFocus.
                               clientVisualState.ControlInput = b;

                               if (b)
                               {
                                   KeyboardManager.ClearKeyCollections();
                               }
                               else
                               {
                                   KeyboardManager.FillKeyCollections();
                               }
                           }));
            }
        }

        public ICommand ReopenWithoutCacheCmd
        {
            get
            {
                // Runs ReopenWithoutCachCmdProc, which returns at once unless the reopen control
                // is enabled.
                return reopenWithoutCachCmd ??
                       (reopenWithoutCachCmd = new GalaSoft.MvvmLight.Command.RelayCommand(ReopenWithoutCachCmdProc));
            }
        }



        /// <summary>
        /// -- переход на начало ps файла --
        /// </summary>
        public ICommand GCodeRewindCommand
        {
            get
            {

                // Has no CanExecute; GCodeRewindCommandProc checks BtnGcodeRewindIsEnabled itself
                // before sending the action.
                return gcodeRewindCommand ??
                       (gcodeRewindCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GCodeRewindCommandProc));

            }
        }

        public ICommand ToFirstLineCommand
        {
            get
            {

                // The navigation commands use the CommandWpf RelayCommand, whose CanExecute is
                // re-evaluated through CommandManager. The plain RelayCommands in this class have
                // no CanExecute, so their handlers check the matching enable property instead.
                return toFirstLineCommand ??
                       (toFirstLineCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(ToFirstLineProc,
                           ToFirstLineCanExecute));

            }
        }

        public ICommand ToM3UpCommand
        {
            get
            {

                // Enabled only while some contour start line lies above the current line; see
                // ToM3UpProc for how the target is picked.
                return toM3UpCommand ??
                       (toM3UpCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(ToM3UpProc,
                                                                                  ToM3UpCanExecute));
            }
        }

        public ICommand FastLineUpCommand
        {
            get
            {

                // Moves up by 10 lines; the guard needs the current index above 10, so the target
                // index is at least 1.
                return fastLineUpCommand ??
                       (fastLineUpCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(FastLineUpProc,
                                                                                    FastLineUpCanExecute));
            }
        }

        public ICommand OneLineUpCommand
        {
            get
            {

                return oneLineUpCommand ??
                       (oneLineUpCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OneLineUpProc,
                                                                                  OneLineUpCanExecute));
            }
        }

        public ICommand OneLineDownCommand
        {
            get
            {

                return oneLineDownCommand ??
                       (oneLineDownCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OneLineDownProc,
                                                                                    OneLineDownCanExecute));
            }
        }

        public ICommand FastLineDownCommand
        {
            get
            {

                // Moves down by 10 lines; the guard keeps the target index at most
                // TotalStringsCount - 2.
                return fastLineDownCommand ??
                       (fastLineDownCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(FastLineDownProc,
                                                                                      FastLineDownCanExecute));

            }
        }

        public ICommand ToM3DownCommand
        {
            get
            {

                return toM3DownCommand ??
                       (toM3DownCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(ToM3DownProc,
                                                                                    ToM3DownCanExecute));
            }
        }

        /// <summary>
        /// -- переход на конец ps файла --
        /// </summary>
        public ICommand ToLastLineCommand
        {
            get
            {

                return toLastLineCommand ??
                       (toLastLineCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(ToLastLineProc,
                                                                                    ToLastLineCanExecute));
            }
        }

        public ICommand CreateGCodeCommand
        {
            get
            {
                // Raises the "CreateNewGCode" notification through SetGCodeButtonProc with no
                // enable check.
                return setGCodeButtonCommand ??
                       (setGCodeButtonCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SetGCodeButtonProc));
            }
        }

        public ICommand EnterGCodeCommand
        {
            get
            { 

                return enterGCodeCommand ??
                       (enterGCodeCommand = new GalaSoft.MvvmLight.Command.RelayCommand<AutoCompleteBox>(
                           param =>
                           {
                               GCodeControl_Enter_BtnExecute(param);
                           }
                       ));

            }
        }

        public ICommand LoadGCodeCommand
        {
            get
            { 
                return loadGCodeCommand ?? (loadGCodeCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControl_Load_BtnExecute();
                           }
                       ));

            }
        }

        public ICommand LoadGCodeRecentCommand
        {
            get
            {
                return loadGCodeRecentCommand ?? (loadGCodeRecentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(LoadRecentFile));
            }
        }

        public ICommand EditGCodeCommand
        {
            get
            {
                return editGCodeCommand ?? (editGCodeCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControl_Edit_BtnExecute();
                           }
                       ));

            }
        }

        public ICommand CloseGCodeCommand
        {
            get
            {
                return closeGCodeCommand ?? (closeGCodeCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControl_Close_BtnExecute();
                           }
                       ));
            }
        }

        public ICommand GoToMdiCommand
        {
            get
            {
                return goToMdiCommand ?? (goToMdiCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControl_MdiEnter_BtnExecute();
                           }
                       ));
            }
        }

        public ICommand GoToGCodeLineCommand
        {
            get
            {
                // The parameter is a 1-based line number;
                // GCodeControlViewModel_GoToGCodeLineBtnExecute turns it into a clamped 0-based
                // index.
                return goToGCodeLineCommand ?? (goToGCodeLineCommand = new GalaSoft.MvvmLight.Command.RelayCommand<int>(
                           lineNumber =>
                           {
                                GCodeControlViewModel_GoToGCodeLineBtnExecute(lineNumber);
                           }
                       ));
            }
        }

        public ICommand SetLineToExecuteCommand                           
        {
            get
            {
                // Sends the browsed line to the controller as the next line to execute, if
                // BtnSetLineToExecuteEnabled allows it.
                return btnSetLineToExecuteCommand ??
                       (btnSetLineToExecuteCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControlViewModel_SetLineToExecuteBtnExecute();
                           }
                       ));
            }
        }

        public ICommand GCodeReverseRunCommand
        {
            get
            {
                return gcodeReverseRunCommand ?? (gcodeReverseRunCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControlViewModel_GCodeReverseRunBtnExecute();
                           }
                       ));
            }
        }

        public ICommand GCodeExecuteLineCommand
        {
            get
            {
                return gcodeExecuteLineCommand ?? (gcodeExecuteLineCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                           () =>
                           {
                               GCodeControlViewModel_GCodeExecuteLineBtnExecute();
                           }
                       ));
            }
        }

        public ICommand MdiBoxChangedCommand
        {
            get
            {
                // Revalidates on every text change so that BtnEnterGCodeEnabled follows the typed
                // text.
                return mdiBoxChangedCommand ?? (mdiBoxChangedCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RoutedEventArgs>(
                           param =>
                           {
                               Console.WriteLine("Changed");

                               // Hard cast: the event source must be an AutoCompleteBox, otherwise
                               // an InvalidCastException is thrown.
                               AutoCompleteBox box = (AutoCompleteBox)param.Source;

                               // ValidateWithoutUpdate runs the binding's validation rules on the
                               // current text without writing it to the source, so HasError
                               // reflects what is typed now.
                               box.GetBindingExpression(AutoCompleteBox.TextProperty).ValidateWithoutUpdate();

                               // Blank text counts as invalid even when validation passes, e.g. "
                               // " disables the Enter button.
                               if (box.GetBindingExpression(AutoCompleteBox.TextProperty).HasError || String.IsNullOrWhiteSpace(box.Text))
                               {
                                   GCodeToEnterIsValid = false;
                               }
                               else
                               {
                                   GCodeToEnterIsValid = true;
                               }

                               RaisePropertyChanged("BtnEnterGCodeEnabled");
                           }
                       ));
            }
        }

        public ICommand MdiBoxLostFocusCommand
        {
            get
            {
                return mdiBoxLostFocusCommand ?? (mdiBoxLostFocusCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RoutedEventArgs>(
                           param =>
                           {
                               Console.WriteLine("LostFocus");

                               // The as-cast tolerates a source of another type; the focus and key
                               // state below are then restored anyway.
                               AutoCompleteBox box = param.Source as AutoCompleteBox;
                               BindingExpression expression = box?.GetBindingExpression(AutoCompleteBox.TextProperty);

                               // Text that fails validation is cleared when focus leaves, so an
                               // invalid command is not left in the box.
                               if (expression != null && expression.HasError)
                               {
                                   GCodeToEnter = String.Empty;
                               }

                               // Focus left the box, so text input ends and the shortcut key
                               // collections are refilled.
                               clientVisualState.ControlInput = false;
                               KeyboardManager.FillKeyCollections();
                               RaisePropertyChanged("BtnEnterGCodeEnabled");
                           }
                       ));
            }
        }

        public ICommand MdiPreviewKeyDownCommand
        {
            get
            {
                return mdiPreviewKeyDownCommand ?? (mdiPreviewKeyDownCommand = new GalaSoft.MvvmLight.Command.RelayCommand<KeyEventArgs>(
                           param =>
                           {
                               MdiBox_PreviewKeyDown(param);
                           }
                       ));
            }
        }

        public ICommand MdiBoxGotFocusCommand
        {
            get
            {
                // Entering the box starts text input and clears the shortcut key collections until
                // LostFocus refills them.
                return mdiBoxGotFocusCommand ?? (mdiBoxGotFocusCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RoutedEventArgs>(
                           param =>
                           {
                               Console.WriteLine("GotFocus");

                               AutoCompleteBox box = (AutoCompleteBox)param.Source;

                               clientVisualState.ControlInput = true;
                               KeyboardManager.ClearKeyCollections();

                               // With an empty box and some history, the suggestion list opens at
                               // once so a previous command can be picked.
                               if (String.IsNullOrEmpty(box.Text) && MdiHistory.Any())
                               {
                                   box.IsDropDownOpen = true;
                               }
                           }
                       ));
            }
        }

        public ICommand MdiBoxDropCommand
        {
            get
            {
                // Text drops onto the MDI box are accepted as a copy and refocus it; see
                // MdiBox_Drop.
                return mdiBoxDropCommand ?? (mdiBoxDropCommand = new GalaSoft.MvvmLight.Command.RelayCommand<DragEventArgs>(param =>
                {
                    MdiBox_Drop(param);
                }));
            }
        }

        public ICommand GCodeListBoxDropFileCommand
        {
            get
            {
                // Handles file or text dropped on the G-code list; see ListBox_Drop_File.
                return gcodeListBoxDropFileCommand ?? (gcodeListBoxDropFileCommand = new GalaSoft.MvvmLight.Command.RelayCommand<DragEventArgs>(
                           param =>
                           {
                               ListBox_Drop_File(param);
                           }
                       ));
            }
        }

        #endregion // Commands.

        /// <summary>
        /// The rewind and reopen flags below are read straight from pmControls on each binding
        /// read.
        /// </summary>
        public bool BtnGcodeRewindIsEnabled { get { return pmControls.IsEnabled(PMID.BtnGcodeRewindId); } }

        public bool BtnGcodeRewindIsChecked { get { return pmControls.IsActive(PMID.BtnGcodeRewindId); } }

        public bool BtnReopenWithoutCacheIsEnabled { get { return pmControls.IsEnabled(PMID.BtnReopenWithoutCache); } }

        public bool BtnReopenWithoutCacheIsChecked { get { return pmControls.IsActive(PMID.BtnReopenWithoutCache); } }


        /// <summary>
        /// Bound as the suggestion source of the MDI box; newest entries are at the end.
        /// </summary>
        public ObservableCollection<string> MdiHistory { get { return mdiHistory; } }

        /// <summary>
        /// Setting it always raises PropertyChanged, even when the value is unchanged.
        /// </summary>
        public bool MdiFocused
        {
            get { return bMdiFocused; }
            set
            {
                bMdiFocused = value;
                RaisePropertyChanged("MdiFocused");
            }
        }

        public int NextLineToExecute
        {
            get
            {
                return Convert.ToInt32(pmControls.GetValue(PMID.CurStringNumberId)) + 1;
            }
        }

        /// <summary>
        /// True when the browsed line differs from the controller's next line; e.g. browsing index
        /// 9 (shown as 10) while the controller is at index 2 (shown as 3) gives true.
        /// </summary>
        public bool StringsAreNotSynchronized
        {
            get
            {
                return CurStringNumberToShow != NextLineToExecute;
            }
            // Ignores the assigned value; the result is always computed from the two line numbers.
            set
            {
            }
        }

        /// <summary>
        /// -- Тип int. Текущая выполняемая строка +1. Используется в View,
        ///  связана обратной связью с CurStringNumber,
        /// когда CurStringNumber изменяется, изменяется и это свойство --
        /// </summary>
        public int CurStringNumberToShow
        {

            // Derived from the 0-based cache, e.g. index 0 shows as 1.
            get
            {
                return CurStringNumber + 1;
            }
            set
            {
                // Clamped into 1..TotalStringsCount; the upper clamp only applies once a line
                // count is known. E.g. with 50 lines, 0 becomes 1 and 80 becomes 50.
                if (value < 1)
                {
                    value = 1;
                }

                if (TotalStringsCount > 0 && value > TotalStringsCount)
                {
                    value = TotalStringsCount;
                }

                // With no lines, or a value beyond the loaded list, the selection is left
                // unchanged.
                if (GCodeArray == null || GCodeArray.Count <= 0 || value > GCodeArray.Count)
                {
                    return;
                }

                // Converts back to 0-based, e.g. value 1 selects GCodeArray[0]; the
                // SelectedCodeString setter then updates CurStringNumber.
                SelectedCodeString = GCodeArray[value - 1];
            }
        }

        public int CurStringNumber
        {
            get
            {
                return CurrentStringNumberCache;
            }
            // Clamped into 0..TotalStringsCount-1 when the count is above 0. E.g. with 100 lines,
            // -3 becomes 0 and 250 becomes 99; with 0 lines only the lower clamp applies.
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                if (TotalStringsCount > 0 && value >= TotalStringsCount)
                {
                    value = TotalStringsCount - 1;
                }

                // Returning on no change ends the cycle in which UpdatePropChange sets
                // CurStringNumberToShow, which selects a line, which sets this property again.
                if (CurrentStringNumberCache == value)
                {
                    return;
                }

                CurrentStringNumberCache = value;
                // After the lower clamp the value is not negative, so the uint cast keeps it; this
                // keeps the preview's current item on the browsed line.
                previewCtlViewModel.SetCurrentItemFromClientCommand.Execute((uint)value);
                // Re-raises all properties listed for CurStringNumberId and re-syncs the selection
                // through CurStringNumberToShow.
                UpdatePropChange(PMID.CurStringNumberId);
            }
        }

        public int TotalStringsCount
        {
            // Read from pmControls on each access; the setter ignores its value and only refreshes
            // GCodeCurLine.
            get { return (int)pmControls.GetValue(PMID.TotalStringsCountId); }
            set
            {
                RaisePropertyChanged("GCodeCurLine");
            }
        }

        public string GCodeToEnter
        {
            get
            {
                return codeText;
            }

            // Also refreshes BtnEnterGCodeEnabled, which is why the submit paths clear the text
            // through this setter.
            set
            {
                codeText = value;
                RaisePropertyChanged("GCodeToEnter");
                RaisePropertyChanged("BtnEnterGCodeEnabled");
            }
        }

        public string GCodeFileName
        {
            get
            {
                return pmControls.GetStringValue(PMID.FilePathId);
            }
            // Writes into pmControls under FilePathId; GCodeName is raised too because it is
            // derived from the path.
            set
            {
                pmControls.SetStringValue(PMID.FilePathId, value);
                RaisePropertyChanged("GCodeFileName");
                RaisePropertyChanged("GCodeName");
            }
        }

        public string GCodeName
        {
            get
            {
                if (GCodeFileName != null)
                {
                    // Path.GetFileName is only called on a path without invalid path characters;
                    // otherwise the whole stored string is shown. A null path gives an empty name.
                    return GCodeFileName.IndexOfAny(Path.GetInvalidPathChars()) != -1
                               ? GCodeFileName
                               : Path.GetFileName(GCodeFileName);
                }

                return String.Empty;
            }
        }

        public bool BtnCloseGCodeState
        {
            get
            {
                return pmControls.IsActive(PMID.BtnCloseGCodeId);
            }
            set
            {
                RaisePropertyChanged("BtnCloseGCodeState");
            }
        }

        public bool BtnLoadGCodeEnabled
        {
            get
            {
                // False in demo mode, while the server is busy, or for a read-only client;
                // otherwise it follows ServerAvailable.
                return clientVisualState.IsDemoMode
                    ? false
                    : (clientVisualState.ServerIsBusy
                        ? false
                        : (!accessCtlViewModel.ClientReadonly ? clientVisualState.ServerAvailable : false));
            }
        }


        public bool BtnLoadGCodeRecentEnabled
        {
            get
            {
                // The same conditions as BtnLoadGCodeEnabled, plus at least one entry in the
                // recent files list.
                return clientVisualState.IsDemoMode
                    ? false
                    : (
                           accessCtlViewModel.ClientReadonly
                           ? false
                           : clientVisualState.ServerIsBusy
                               ? false
                               : (!clientVisualState.ServerAvailable
                                   ? false
                                   : (CountRecentFiles != 0)));
            }
        }

        /// <summary>
        /// Looks up ConfigurationDataViewModel in SimpleIoc on every read, so the count reflects
        /// the current recent files list.
        /// </summary>
        public int CountRecentFiles => SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>().ClientSettingsLocalCopy.File.RecentFilesManager.RecentFileModelList.Count;

        public bool GCodeToEnterEnabled
        {
            get
            {
                // The same conditions as BtnLoadGCodeEnabled, plus DeviceIsActive must be true.
                return !clientVisualState.DeviceIsActive
                       ? false
                        : clientVisualState.IsDemoMode
                    ? false
                    : (clientVisualState.ServerIsBusy
                        ? false
                        : (!accessCtlViewModel.ClientReadonly ? clientVisualState.ServerAvailable : false));
            }
        }

        public bool BtnEnterGCodeEnabled
        {
            get
            {
                // GCodeToEnterIsValid is updated by MdiBoxChangedCommand, so this flag reflects
                // the last text change.
                return GCodeToEnterEnabled && GCodeToEnterIsValid;
            }
        }

        public bool BtnEditGCodeEnabled
        {
            get
            {
                // True only outside demo mode, with the server not busy and available, at least
                // one line loaded and the client not read-only.
                return (clientVisualState.IsDemoMode
                    ? false
                    : (clientVisualState.ServerIsBusy
                        ? false
                        : ((GCodeArray != null) && (GCodeArray.Count > 0) ? clientVisualState.ServerAvailable : false)))
                    ? !accessCtlViewModel.ClientReadonly
                    : false;
            }
        }

        public bool BtnCloseGCodeEnabled
        {
            get
            {
                // Same rule as BtnEditGCodeEnabled; the unparenthesized ternaries group from the
                // right, so the conditions apply in the same order.
                return clientVisualState.IsDemoMode
                    ? false
                    : clientVisualState.ServerIsBusy
                        ? false
                        : ((GCodeArray != null) && (GCodeArray.Count > 0) ? clientVisualState.ServerAvailable : false)
                        ? !accessCtlViewModel.ClientReadonly
                        : false;
            }
        }

        public bool BtnGCodeGoToLineEnabled
        {
            get
            {
                // Same rule as BtnEditGCodeEnabled.
                return clientVisualState.IsDemoMode
                    ? false
                    : (clientVisualState.ServerIsBusy
                        ? false
                        : ((GCodeArray != null) && (GCodeArray.Count > 0) ? clientVisualState.ServerAvailable : false)
                        ? !accessCtlViewModel.ClientReadonly
                        : false);
            }
        }

        public bool BtnSetLineToExecuteEnabled
        {
            get
            {
                // Same rule as BtnEditGCodeEnabled.
                return clientVisualState.IsDemoMode
                    ? false
                    : clientVisualState.ServerIsBusy
                        ? false
                        : ((GCodeArray != null) && (GCodeArray.Count > 0) ? clientVisualState.ServerAvailable : false)
                        ? !accessCtlViewModel.ClientReadonly
                        : false;
            }
        }

        private bool ToFirstLineCanExecute()
        {
            return TotalStringsCount > 0 && CurStringNumber > 0;
        }

        private bool ToM3UpCanExecute()
        {
            // Uses ContourStartLines as an ascending list: the first entry is the topmost contour
            // start. E.g. starts [5, 20, 40] enable this above index 5.
            return pmControls.CurrentFile.ContourStartLines.Count > 0 && CurStringNumber > pmControls.CurrentFile.ContourStartLines[0];
        }

        private bool ToM3DownCanExecute()
        {
            // The last entry is the lowest contour start; e.g. with starts [5, 20, 40], index 40
            // or beyond disables this.
            return pmControls.CurrentFile.ContourStartLines.Count > 0 && CurStringNumber < pmControls.CurrentFile.ContourStartLines[pmControls.CurrentFile.ContourStartLines.Count - 1];
        }

        private bool FastLineUpCanExecute()
        {
            // Needs an index above 10 so FastLineUpProc's index - 10 stays at least 1; e.g. index
            // 11 jumps to 1, and index 10 disables the command.
            return TotalStringsCount > 0 && CurStringNumber > 10;
        }

        private bool OneLineUpCanExecute()
        {
            return TotalStringsCount > 0 && CurStringNumber > 0;
        }

        private bool OneLineDownCanExecute()
        {
            // With 0 lines this is CurStringNumber < -1, which is false, so no separate count
            // check is needed.
            return CurStringNumber < (TotalStringsCount - 1);
        }

        private bool FastLineDownCanExecute()
        {
            // Keeps index + 10 inside the list; e.g. with 100 lines it is enabled up to index 88,
            // which jumps to 98.
            return CurStringNumber < (TotalStringsCount - 11);
        }

        private bool ToLastLineCanExecute()
        {
            return CurStringNumber < (TotalStringsCount - 1);
        }

        /// <summary>
        /// The setters of these state properties ignore their values and only raise the change
        /// notification.
        /// </summary>
        public bool BtnGCodeExecuteLineState
        {
            get
            {
                return pmControls.IsActive(PMID.BtnGCodeExecuteLineId);
            }

            set
            {
                RaisePropertyChanged("BtnGCodeExecuteLineState");
            }
        }

        public bool BtnGCodeExecuteLineEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.BtnGCodeExecuteLineId);
            }
        }

        public bool BtnGCodeReverseRunState
        {
            get
            {
                return pmControls.IsActive(PMID.BtnGCodeReverseRunId);
            }

            set
            {
                RaisePropertyChanged("BtnGCodeReverseRunState");
            }
        }

        public bool BtnGCodeReverseRunEnabled
        {
            get
            {
                // Requires the controller to enable the button and either the reverse-run or the
                // service license feature to be active.
                return pmControls.IsEnabled(PMID.BtnGCodeReverseRunId) &&
                       (pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureReverseRun) ||
                        pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureService));
            }
        }

        public List<GCodeString> GCodeArray                            
        {
            // Always the current file's lines from pmControls; nothing is cached here.
            get
            {
                return pmControls.CurrentFile.Lines;
            }
            // The assigned value is not stored. The setter re-reads the current file, selects the
            // first line, moves the next-to-execute marker, then selects the controller's next
            // line.
            set
            {
                if (pmControls.CurrentFile?.Lines != null && GCodeArray.Count > 0)
                {
                    SelectedCodeString = GCodeArray[0];

                    // Marks the controller's next line and moves the cached index to it, so
                    // CurStringNumber already holds it before the reset below.
                    UpdateNextLineToExecute();

                    CurStringNumber = 0;                                                

                    // NextLineToExecute is the controller index + 1, so any index of 0 or more
                    // selects that line, e.g. index 7 selects GCodeArray[7].
                    if (NextLineToExecute > 0)
                    {
                        CurStringNumberToShow = NextLineToExecute;
                    }                                                 
                }
                // An empty property name tells WPF that all properties of this object changed, so
                // every binding re-reads.
                RaisePropertyChanged(String.Empty);
            }
        }

        public GCodeString SelectedCodeString
        {
            get
            {
                return codeString;
            }

            set
            {
                // A null selection, e.g. from clearing the list, is ignored, so the last line
                // object stays selected.
                if (value == null)
                {
                    return;
                }

                codeString = value;

                // On a matching line number the new object is kept but nothing propagates; this
                // stops the CurStringNumber, CurStringNumberToShow and SelectedCodeString cycle.
                if (CurStringNumber == value.StringNumber) 
                {
                    return;
                }

                // Goes through the clamping CurStringNumber setter, which also notifies the
                // preview and raises the related properties.
                CurStringNumber = value.StringNumber;

                RaisePropertyChanged("SelectedCodeString");
            }
        }

        public string GCodeCurLine
        {
            get
            {
                if (TotalStringsCount == 0)
                {
                    return String.Empty;
                }
                // Formats the "GCodeControl_CurLine" resource with the 1-based line and the total,
                // e.g. index 4 of 120 passes 5 and 120.
                return String.Format((string)Application.Current.FindResource("GCodeControl_CurLine"), CurStringNumber + 1, TotalStringsCount);
            }
        }

        /// <summary>
        /// Has no enable logic; its value is only set and read through bindings.
        /// </summary>
        public string RecentFileSelected { get; set; }

        /// <summary>
        /// Written only by MdiBoxChangedCommand: true for non-blank text without validation errors.
        /// </summary>
        public bool GCodeToEnterIsValid { get; private set; }

        /// <summary>
        /// First file name of the last file drop, set before "UpdateGCodeRecent" is raised so a
        /// handler can read it.
        /// </summary>
        public string DroppedGCodeFilename { get; private set; }

        /// <summary>
        /// Text of the last text drop, set before "UpdateGCodeText" is raised.
        /// </summary>
        public string DroppedGCodeText { get; private set; }

        private Dictionary<CompositeID, ICommand> CreateSetGCodeStringCommandsMap()
        {
            // Throws unless commandsMap is still unset, so it can run only once, before the
            // constructor assigns its result.
            if (commandsMap != null) throw new InvalidOperationException("Dictionary {0} is not initialized.");

            // Reading each command property here creates the command, so the keyboard manager and
            // the view share the same instances.
            return new Dictionary<CompositeID, ICommand>
                                    {
                                        {PMID.BtnGCodeFirstLineId, ToFirstLineCommand},
                                        {PMID.BtnGCodePrevContourId, ToM3UpCommand},
                                        {PMID.BtnGCodeFastLineUpId, FastLineUpCommand},
                                        {PMID.BtnGCodeOneLineUpId, OneLineUpCommand},
                                        {PMID.BtnGCodeOneLineDownId, OneLineDownCommand},
                                        {PMID.BtnGCodeFastLineDownId, FastLineDownCommand},
                                        {PMID.BtnGCodeNextContourId, ToM3DownCommand},
                                        {PMID.BtnGCodeLastLineId, ToLastLineCommand},
                                        {PMID.BtnClientNewGcode, CreateGCodeCommand},
                                        {PMID.BtnCloseGCodeId, CloseGCodeCommand},
                                        {PMID.BtnLoadGCodeId, LoadGCodeCommand},
                                        {PMID.BtnLoadRecentGCodeId, LoadGCodeRecentCommand},
                                        {PMID.BtnMdiEnterId, GoToMdiCommand},
                                        {PMID.BtnGCodeExecuteLineId, GCodeExecuteLineCommand},
                                        {PMID.BtnEditGCodeId, EditGCodeCommand},
                                        {PMID.BtnSetCurrentLineToExecuteId, SetLineToExecuteCommand},
                                        {PMID.BtnGcodeRewindId, GCodeRewindCommand},
                                        {PMID.BtnGCodeReverseRunId, GCodeReverseRunCommand},
                                        { PMID.BtnReopenWithoutCache, ReopenWithoutCacheCmd },
                                    };
        }

        private Dictionary<CompositeID, ICommand> CreateCommandsMap()
        {
            // The same one-shot guard as above, checking setGCodeStringCommandsMap.
            if (setGCodeStringCommandsMap != null) throw new InvalidOperationException(String.Format("Dictionary {0} is not initialized.", setGCodeStringCommandsMap));

            // LocalStringNumberId is also in propChange, so UpdatePropChange reaches this map and
            // moves the browsed line to the controller's line number.
            return new Dictionary<CompositeID, ICommand> {
                    { PMID.LocalStringNumberId, GoToGCodeLineCommand },
                };
        }

        private Dictionary<CompositeID, string[]> CreatePropChange()
        {
            // Lists name properties by string; a name missing here is not refreshed when its ID
            // changes. GoToTheLine reads the second name of an entry.
            var result = new Dictionary<CompositeID, string[]>();
            // A current-line change touches six properties, including StringsAreNotSynchronized,
            // which compares the browsed line with the controller line.
            result.Add(PMID.CurStringNumberId,
                new[]
                                       {
                                           "CurStringNumber",
                                           "GCodeCurLine",
                                           "CurStringNumberToShow",
                                           "SelectedCodeString",
                                           "NextLineToExecute",
                                           "StringsAreNotSynchronized"
                                       });
            // A new line count can change clamping, so the current line properties are refreshed
            // with the count.
            result.Add(PMID.TotalStringsCountId,
                new[]
                                       {
                                            "TotalStringsCount",
                                           "GCodeCurLine",
                                           "CurStringNumber",
                                           "CurStringNumberToShow"
                                       });
            result.Add(PMID.FilePathId,
                new[]
                                       {
                                           "GCodeFileName",
                                           "GCodeName"
                                       });
            result.Add(PMID.BtnCloseGCodeId,
                       new[]
                                       {
                                           "BtnCloseGCodeState",
                                           "BtnCloseGCodeEnabled"
                                       });
            result.Add(PMID.BtnGCodeReverseRunId,
                       new[]
                                       {
                                           "BtnGCodeReverseRunState",
                                           "BtnGCodeReverseRunEnabled"
                                       });
            result.Add(PMID.BtnGCodeExecuteLineId,
                       new[]
                                       {
                                           "BtnGCodeExecuteLineState",
                                           "BtnGCodeExecuteLineEnabled"
                                       });
            // команды ядра на Gui.
            result.Add(PMID.LocalStringNumberId,
                new[]
                                       {
                                           "CurStringNumber",
                                       });
            result.Add(PMID.BtnReopenWithoutCache,
                new[]
                {
                    "BtnReopenWithoutCacheIsChecked","BtnReopenWithoutCacheIsEnabled"
                });

            result.Add(PMID.BtnGcodeRewindId,
                       new[]
                                   {
                                       "BtnGcodeRewindIsChecked",
                                       "BtnGcodeRewindIsEnabled"
                                   });
            return result;
        }

        private void ReopenWithoutCachCmdProc()
        {
            // The command has no CanExecute, so the enable flag is checked here.
            if (!BtnReopenWithoutCacheIsEnabled)
            {
                return;
            }

            // The reopen itself is started through HelperMethods.StartNewTask rather than run
            // inside the command call.
            HelperMethods.StartNewTask(ReopenGcodeWithoutCache, null);
        }

        void ReopenGcodeWithoutCache()
        {
            // The notification carries only the key "InvalidateCache"; the two reopen flags are
            // then re-read from pmControls.
            NotificationSent.Raise(this, new EventArgs<string>("InvalidateCache"));
            RaisePropertyChanged(nameof(BtnReopenWithoutCacheIsChecked));
            RaisePropertyChanged(nameof(BtnReopenWithoutCacheIsEnabled));
        }

        private void GCodeRewindCommandProc()
        {
            if (!BtnGcodeRewindIsEnabled)
            {
                return;
            }

            // Sent through SendControlAction as a press with value 1d, like the other buttons.
            SendControlAction(new ControlAction(PMID.BtnGcodeRewindId, 1d));
        }

        private void ListBox_Drop_File(DragEventArgs e)
        {
            try
            {
                // Checks the formats in order file, Unicode text, then plain text, so a drop with
                // both a file and text is treated as a file.
                IDataObject data = e.Data;

                if (data.GetDataPresent(DataFormats.FileDrop))
                {
                    // The file is loaded through the "UpdateGCodeRecent" notification, and the
                    // drag effect is reported as None rather than Copy.
                    e.Effects = DragDropEffects.None;
                    var filenames = data.GetData(DataFormats.FileDrop) as string[];
                    // Only the first of several dropped files is used; null if the data is not a
                    // string array.
                    DroppedGCodeFilename = filenames?.FirstOrDefault();
                    Logger.LogInfo (string.Format (
                                        "Gcode file loaded by drag & drop from: \'{0}\'",
                                        DroppedGCodeFilename ?? "null"));
                    NotificationSent.Raise(this, new EventArgs<string>("UpdateGCodeRecent"));
                }
                else if (data.GetDataPresent(DataFormats.UnicodeText))
                {
                    e.Effects = DragDropEffects.Copy;
                    DroppedGCodeText = data.GetData(DataFormats.UnicodeText) as string;
                    Logger.LogInfo (string.Format (
                                        "Gcode text entered by drag & drop from: \'{0}\'",
                                        DroppedGCodeText ?? "null"));
                    NotificationSent.Raise(this, new EventArgs<string>("UpdateGCodeText"));
                }
                else if (data.GetDataPresent(DataFormats.Text))
                {
                    e.Effects = DragDropEffects.Copy;
                    DroppedGCodeText = data.GetData(DataFormats.Text) as string;
                    Logger.LogInfo (string.Format (
                                        "Gcode text entered by drag & drop from: \'{0}\'",
                                        DroppedGCodeText ?? "null"));
                    NotificationSent.Raise(this, new EventArgs<string>("UpdateGCodeText"));
                }

                else
                {
                    // Any other format is refused and logged as a warning.
                    e.Effects = DragDropEffects.None;
                    Logger.LogWarn ("Invalid drag&drop happened on FocusChanged");
                }
            }
            catch(OutOfMemoryException ex)
            {
                // Ignore out of memory exception while drag & drop.
                Logger.Log(ex, Logger.Level.Warn, "FocusChanged");
            }
            catch(Exception ex)
            {
                Logger.Log(ex, Logger.Level.Warn, "FocusChanged");
            }
        }

        private void MdiBox_Drop(DragEventArgs e)
        {
            try
            {
                if (e.Data != null)
                {
                    IDataObject data = e.Data;

                    // Any of the three text formats is accepted, since different sources provide
                    // different ones.
                    if (data.GetDataPresent(DataFormats.UnicodeText)
                        || data.GetDataPresent(DataFormats.Text)
                        || data.GetDataPresent(DataFormats.StringFormat))
                    {
                        e.Effects = DragDropEffects.Copy;
                        // Toggling false then true raises MdiFocused twice, so a binding that
                        // reacts to true fires even if it was already true.
                        MdiFocused = false;
                        MdiFocused = true;
                        // Returns before Handled is set, leaving a text drop unhandled; null or
                        // non-text data, or an exception, marks it handled below.
                        return;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Log(ex, Logger.Level.Warn, "FocusChanged");
            }

            e.Handled = true;
        }

        private void MdiBox_PreviewKeyDown(KeyEventArgs param)
        {
            AutoCompleteBox box;
            string mdiText;

            // Only Enter, Left and Right get special treatment; other keys pass through untouched.
            switch (param.Key)
            {
                case Key.Enter:
                    {
                        Console.WriteLine("Enter0");

                        box = param.Source as AutoCompleteBox;

                        // Without an open suggestion list or a selected item, the typed text is
                        // submitted and the key is consumed.
                        if (box == null || !box.IsDropDownOpen || box.SelectedItem == null)
                        {
                            SubmitMdiText(box);
                            param.Handled = true;
                            return;
                        }

                        mdiText = box.SelectedItem as string;

                        // A non-string or empty suggestion leaves the key unhandled, so the box
                        // processes Enter itself.
                        if (String.IsNullOrEmpty(mdiText))
                        {
                            param.Handled = false;
                            return;
                        }

                        // The membership test ignores case, while Remove matches exactly, e.g.
                        // "g0" in history and "G0" selected.
                        if (MdiHistory.Contains(mdiText, StringComparer.OrdinalIgnoreCase))
                        {
                            MdiHistory.Remove(mdiText);
                        }
                        else if (MdiHistory.Count >= PMConstants.MaxSuggestionsCount)
                        {
                            MdiHistory.RemoveAt(0);
                        }

                        MdiHistory.Add(mdiText);

                        // A selected suggestion is sent as stored; unlike SubmitMdiText it is not
                        // upper-cased again.
                        ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.GCodeToEnterId, mdiText)));
                        GCodeToEnter = String.Empty;
                        RaisePropertyChanged("BtnEnterGCodeEnabled");
                        // Moves focus off the MDI box after sending, which ends text input through
                        // the box's LostFocus handling.
                        TryResetLayoutMainWindow();
                        param.Handled = true;
                        break;
                    }
                case Key.Left:
                case Key.Right:
                    {
                        Console.WriteLine("Arrow");

                        box = param.Source as AutoCompleteBox;

                        // Closing the list runs on the dispatcher; the key stays unhandled so the
                        // caret still moves.
                        if (box != null && box.IsDropDownOpen)
                        {
                            HelperMethods.RunInDispatcherThread(() => { box.IsDropDownOpen = false; }, null);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Sends a press only when closing is allowed, but always refreshes
        /// BtnLoadGCodeRecentEnabled, whose recent file count may have changed.
        /// </summary>
        private void GCodeControl_Close_BtnExecute()
        {
            if (BtnCloseGCodeEnabled)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnCloseGCodeId, 1d)));
            }

            RaisePropertyChanged("BtnLoadGCodeRecentEnabled");
        }

        /// <summary>
        /// The file dialog is opened by whoever handles the "OpenFileDialog" key; this only raises
        /// it when loading is allowed.
        /// </summary>
        private void GCodeControl_Load_BtnExecute()
        {
            if (BtnLoadGCodeEnabled)
            {
                NotificationSent.Raise(this, new EventArgs<string>("OpenFileDialog"));
            }

            RaisePropertyChanged("BtnLoadGCodeRecentEnabled");
        }

        private void LoadRecentFile()
        {
            // Gated on MenuItemEnabled rather than on BtnLoadGCodeRecentEnabled.
            if (clientVisualState.MenuItemEnabled)
            {
                NotificationSent.Raise(this, new EventArgs<string>("RecentFilesSubmenu"));
            }

            RaisePropertyChanged("BtnLoadGCodeRecentEnabled");
        }

        private void GCodeControl_Edit_BtnExecute()
        {
            // Same pattern as load: raise the "EditGCode" key if allowed, then refresh the
            // recent-files flag.
            if (BtnEditGCodeEnabled)
            {
                NotificationSent.Raise(this, new EventArgs<string>("EditGCode"));
            }

            RaisePropertyChanged("BtnLoadGCodeRecentEnabled");
        }

        private void GCodeControl_MdiEnter_BtnExecute()
        {
            // Does nothing unless MDI input is enabled; otherwise it only moves focus to the MDI
            // box.
            if (!GCodeToEnterEnabled)
                return;

            Console.WriteLine("Enter2");
            MdiFocused = false;
            MdiFocused = true;
        }

        private void GCodeControlViewModel_GoToGCodeLineBtnExecute(int lineNumber)
        {
            // Turns a 1-based number into a 0-based index: with 100 lines, 5 gives 4, 150 gives
            // 99, and 0 or less gives 0.
            CurStringNumber = lineNumber > 0
                ? (lineNumber <= TotalStringsCount ? lineNumber - 1 : TotalStringsCount - 1)
                : 0;
        }

        private void GCodeControlViewModel_SetLineToExecuteBtnExecute()
        {
            // This command has no CanExecute, so the enable flag is checked here.
            if (!BtnSetLineToExecuteEnabled)
            {
                return;
            }

            // Sends the browsed 0-based index under CurStringNumberId; once this ID holds it, e.g.
            // 4, NextLineToExecute becomes 5 and equals CurStringNumberToShow.
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.CurStringNumberId, CurStringNumber)));
        }

        private void GCodeControlViewModel_GCodeReverseRunBtnExecute()
        {
            if (BtnGCodeReverseRunEnabled)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnGCodeReverseRunId, 1d)));
            }
        }

        private void GCodeControlViewModel_GCodeExecuteLineBtnExecute()
        {
            if (BtnGCodeExecuteLineEnabled)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnGCodeExecuteLineId, 1d)));
            }
        }

        /// <summary>
        /// Requires pmId to be in propChange with at least two property names, since it raises the
        /// second one.
        /// </summary>
        private void GoToTheLine(CompositeID pmId)
        {
            if (!pmControls.IsEnabled(pmId)) return;

            // Stores the press locally, raises the second listed property, then sends the press to
            // the controller.
            pmControls.SetValue(pmId, 1d);
            RaisePropertyChanged(propChange[pmId][1]);
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(pmId, 1d)));
        }

        private void UpdateNextLineToExecute()
        {
            // The controller's 0-based next line, read directly from pmControls.
            int nextLine = Convert.ToInt32(pmControls.GetValue(PMID.CurStringNumberId));
            int count = GCodeArray.Count;

            // Bounds checks skip flag changes for indexes beyond the loaded lines, e.g. after a
            // shorter file is loaded.
            if (count > nextLineToExecuteCache)
            {
                GCodeArray[nextLineToExecuteCache].IsNextToExecute = false;
            }

            if (count > nextLine)
            {
                GCodeArray[nextLine].IsNextToExecute = true;
            }

            // If the controller line did not move, the browsed line is left where the user put it;
            // only a real move pulls the browsed cache along.
            if (nextLineToExecuteCache == nextLine)
            {
                return;
            }

            // Writes the cache directly, bypassing the CurStringNumber setter, so no preview
            // command or property refresh runs here.
            CurrentStringNumberCache = nextLine;
            nextLineToExecuteCache = nextLine;
        }

        private void UpdatePropChange(CompositeID pmId)
        {
            if (!propChange.ContainsKey(pmId))
                return;

            // Reselects the browsed line through CurStringNumberToShow, which stays at least 1;
            // the line's matching number then stops the update cycle.
            if (pmId.Equals(PMID.CurStringNumberId))
                CurStringNumberToShow = CurStringNumber < 0 ? 1 : CurStringNumber + 1;

            foreach (var prop in propChange[pmId])
                RaisePropertyChanged(prop);

            // Only LocalStringNumberId has an entry here; its value goes to GoToGCodeLineCommand
            // as a 1-based line number.
            if (setGCodeStringCommandsMap.ContainsKey(pmId))
                setGCodeStringCommandsMap[pmId].Execute(pmControls.GetValue(pmId));
        }

        /// <summary>
        /// Runs on the dispatcher because the selection drives list bindings.
        /// </summary>
        private void ToFirstLineProc()
        {
            UtilityMethods.RunInDispatcherThread(() => { SelectedCodeString = GCodeArray[0]; });
        }

        private void ToM3UpProc()
        {
            // Execute can be called without CanExecute, e.g. through the keyboard map, so the
            // guard is repeated here.
            if (!ToM3UpCanExecute())
            {
                return;
            }

            var contourLines = pmControls.CurrentFile.ContourStartLines;
            int count = contourLines.Count;

            // Below the last contour start jumps to it; e.g. starts [5, 20, 40] and index 45 go to
            // 40.
            if (contourLines[count - 1] < CurStringNumber)
            {
                SelectedCodeString = GCodeArray[contourLines[count - 1]];
                return;
            }

            // Otherwise it jumps to the start of the range holding the line. With [5, 20, 40],
            // index 25 goes to 20, and index 20 or 40 itself goes to the previous start, 5 or 20.
            for (int i = 0; i < count - 1; i++)
            {
                if (contourLines[i] <= CurStringNumber && contourLines[i + 1] >= CurStringNumber)
                {
                    SelectedCodeString = GCodeArray[contourLines[i]];
                    return;
                }
            }
        }

        private void ToM3DownProc()
        {
            // Same guard as in ToM3UpProc, for calls that skip CanExecute.
            if (!ToM3DownCanExecute())
            {
                return;
            }

            var contourLines = pmControls.CurrentFile.ContourStartLines;
            int count = contourLines.Count;

            // Above the first contour start jumps to it; e.g. starts [5, 20, 40] and index 3 go to
            // 5.
            if (contourLines[0] > CurStringNumber)
            {
                SelectedCodeString = GCodeArray[contourLines[0]];
                return;
            }

            // Otherwise it jumps to the next start after the line: with [5, 20, 40], index 5 goes
            // to 20 and index 25 goes to 40.
            for (int i = 0; i < count - 1; i++)
            {
                if (contourLines[i] == CurStringNumber
                    || (contourLines[i] < CurStringNumber && contourLines[i + 1] > CurStringNumber))
                {
                    SelectedCodeString = GCodeArray[contourLines[i + 1]];
                    return;
                }
            }
        }

        private void ToLastLineProc()
        {
            // Selects and sets the last index TotalStringsCount - 1; ToLastLineCanExecute ensures
            // the current index is before it.
            SelectedCodeString = GCodeArray[TotalStringsCount - 1];
            CurStringNumber = TotalStringsCount - 1;
        }

        private void FastLineUpProc()
        {
            // FastLineUpCanExecute guarantees an index above 10, so the result is at least 1.
            SelectedCodeString = GCodeArray[CurStringNumber - 10];
        }
        
        private void OneLineUpProc()
        {
            // OneLineUpCanExecute guarantees an index above 0.
            SelectedCodeString = GCodeArray[CurStringNumber - 1];
        }

        private void OneLineDownProc()
        {
            // OneLineDownCanExecute guarantees the index is below TotalStringsCount - 1.
            SelectedCodeString = GCodeArray[CurStringNumber + 1];
        }

        private void FastLineDownProc()
        {
            // FastLineDownCanExecute guarantees index + 10 is at most TotalStringsCount - 2.
            SelectedCodeString = GCodeArray[CurStringNumber + 10];
        }

        private void SetGCodeButtonProc()
        {
            // Has no enable check; handlers of "CreateNewGCode" decide whether a new program is
            // created.
            NotificationSent.Raise(this, new EventArgs<string>("CreateNewGCode"));
            RaisePropertyChanged("BtnLoadGCodeRecentEnabled");
        }

        private void GCodeControl_Enter_BtnExecute(AutoCompleteBox box)
        {
            // Button path: the MDI box is refocused before its text is submitted, unlike the Enter
            // key path in MdiBox_PreviewKeyDown.
            if (!BtnEnterGCodeEnabled)
            {
                return;
            }

            Console.WriteLine("Enter3");

            MdiFocused = false;
            MdiFocused = true;

            SubmitMdiText(box);
        }

        public void UpdateCurrentDictionary()
        {
            // GCodeCurLine is the only property here built from an application resource, so it is
            // the one re-read.
            RaisePropertyChanged("GCodeCurLine");
        }

        /// <summary>
        /// Shows the G-code that was received from the controller into the current file.
        /// </summary>
        internal void UpdateReceivedCode()
        {
            // Assignment runs the GCodeArray setter, which reselects lines and refreshes every
            // binding.
            GCodeArray = pmControls.CurrentFile.Lines;
        }

        internal void EmptyGCodeArray()
        {
            // Also goes through the GCodeArray setter, which re-reads the current file's lines
            // rather than keeping the list passed in.
            GCodeArray = new List<GCodeString>();
        }

        private static void TryResetLayoutMainWindow()
        {
            // Does nothing unless the main window is a MainWindow with a background grid that is
            // not already focused.
            MainWindow m = Application.Current.MainWindow as MainWindow;

            if (m?.GridMainWindowBackground == null)
            {
                return;
            }

            if (m.GridMainWindowBackground.IsFocused)
            {
                return;
            }

            Console.WriteLine("Reset focus to main window");
            m.GridMainWindowBackground.Focus();
        }

        private void SubmitMdiText(AutoCompleteBox sender)
        {
            // The binding expression carries the validation state checked below.
            BindingExpression expression = sender.GetBindingExpression(AutoCompleteBox.TextProperty);

            // Blank text, a missing binding or a validation error submits nothing and leaves the
            // text in place.
            if (String.IsNullOrWhiteSpace(sender.Text) || expression == null || expression.HasError)
            {
                return;
            }

            string mdiText = sender.Text;

            // Text wrapped in parentheses is kept as typed; anything else is upper-cased, e.g. "g0
            // x10" becomes "G0 X10" and "(note)" stays.
            if (!mdiText.StartsWith("(") || !mdiText.EndsWith(")"))
            {
                mdiText = mdiText.ToUpper();
            }

            // The exact-match check runs after upper-casing, so "g0" and "G0" share one history
            // entry; a repeat moves to the end instead of growing the list.
            if (MdiHistory.Contains(mdiText))
            {
                MdiHistory.Remove(mdiText);
            }
            else if (MdiHistory.Count >= PMConstants.MaxSuggestionsCount)
            {
                MdiHistory.RemoveAt(0);
            }

            MdiHistory.Add(mdiText);

            // Sent as an action under GCodeToEnterId with the text as its value; the box is then
            // cleared and focus moved off it.
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.GCodeToEnterId, mdiText)));

            GCodeToEnter = String.Empty;
            RaisePropertyChanged("BtnEnterGCodeEnabled");
            TryResetLayoutMainWindow();
        }
    }
}
