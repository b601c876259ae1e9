/*
 * View model for the Oxyfuel main window. It keeps a sorted view of all presets in step with the
 * shared OxyfuelPresetViewModel in both directions, and it publishes the simulation button press
 * as a ControlAction. Moving the current item selects that preset in the shared model, and a
 * preset selected there moves the current item back. Each direction unhooks the opposite handler
 * while it acts, so one change does not echo back. Control updates come in as sets of CompositeIDs
 * and are turned into property-change notifications through a lookup table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.Models;
using Oxyfuel.ViewModels.Child;
using Oxyfuel.Views;
using Oxyfuel.Views.PresetLibraryWindow;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Helpers;
using Ui.ViewModels;
using Wpf.DialogService.Abstract;

#pragma warning disable 618

namespace Oxyfuel.ViewModels
{
    //the main window needs the ViewModelBase to inherit basic functionality
    public class OxyMainWindowViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region EVENT DECLARATION

        /// <summary>
        /// Backing multicast delegate for ControlActionDone. The custom accessors combine and
        /// remove handlers on it directly, and Raise is called on it when an action is published.
        /// </summary>
        private EventHandler<EventArgs<ControlAction>>          m_EventHandlerControlActionDone;
        public event EventHandler<EventArgs<ControlAction>>     ControlActionDone
        {
            add     => m_EventHandlerControlActionDone  = (EventHandler<EventArgs<ControlAction>>)Delegate.Combine (m_EventHandlerControlActionDone, value);
            remove  => m_EventHandlerControlActionDone  = (EventHandler<EventArgs<ControlAction>>)Delegate.Remove  (m_EventHandlerControlActionDone, value);
        }
        /// <summary>
        /// These handler properties are get-only and are built as closures in the constructor, so
        /// each keeps one identity and can be detached and reattached with -= and +=.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>>        ControlsUpdatedEventHandler     { get; }
        public EventHandler<EventArgs<OxyPreset>>                   PresetSelectedEventHandler      { get; }
        public EventHandler                                         PresetLibraryImportedHandler    { get; }

        #endregion
        #region COMMANDS

        public ICommand            OpenLibraryCommand          { get; private set; }
        public ICommand            SaveToCurrentPresetCommand  { get; private set; }
        public ICommand            SaveAsNewPresetCommand      { get; private set; }

        public ICommand            SetSimulationCommand            { get; private set; }
        public ICommand            ShowThcSimulationWindowCommand  { get; private set; }

        #endregion

        /// <summary>
        /// Maps a control ID to the names of the properties that must be re-announced when that
        /// control changes.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]>      m_ControlsToPropertyMapping;
        private readonly IDialogService             m_DialogService;
        private readonly ClientVisualState          m_ClientVisualState;
        private readonly OxyfuelPresetViewModel     m_PresetViewModel;
        private readonly PmControls                 m_PmControls;

        public ICollectionView             AllPresetsOnMainWindowView      { get; }

        /// <summary>
        /// Both flags are read from PmControls on every access and are never cached, so bindings
        /// only refresh when ControlsUpdatedEventHandler raises their names.
        /// </summary>
        public bool BtnSetSimulationEnabled   => m_PmControls.IsEnabled (PMID.BtnSetSimulationActive);
        public bool BtnSetSimulationState     => m_PmControls.IsActive (PMID.BtnSetSimulationActive);

        #region THC Modeless Dialog

        private bool    m_IsThcSimulationWindowOpen;
        public bool     IsThcSimulationWindowOpen
        {
            get => m_IsThcSimulationWindowOpen;
            set => Set (ref m_IsThcSimulationWindowOpen, value);
        }

        #endregion

        public OxyMainWindowViewModel (IDialogService dialogService)
        {
            m_DialogService                             = dialogService;

            //register the modeless THC - Simulation - Window
            ((IModelessDialogService)m_DialogService).Register<SimSettingsViewModel, SimSettingsWindow>();

            //Open the 'Preset-Library' - Window
            OpenLibraryCommand = new RelayCommand (() =>
            {
                // ShowDialog blocks until the library window closes, and setting the owner keeps
                // it on top of the main window.
                var ownerWindow = Application.Current.MainWindow as Window;
                var window = new PresetLibraryWindow { Owner = ownerWindow, ShowInTaskbar = false };
                window.ShowDialog ();
            });

            SaveToCurrentPresetCommand = new RelayCommand (() => 
            {
                // Passing false saves into the current preset, while SaveAsNewPresetCommand passes
                // true. The command can only run while the sorted view has a current item.
                m_PresetViewModel?.ExecuteSavePreset (false);
            }, () => AllPresetsOnMainWindowView.CurrentItem != null);

            SaveAsNewPresetCommand = new RelayCommand (() => 
            {
                m_PresetViewModel?.ExecuteSavePreset (true);
            });

            SetSimulationCommand = new RelayCommand (() =>
            {
                // Presses while the control is disabled are ignored, so nothing is written and no
                // action is published.
                if (!BtnSetSimulationEnabled)
                {
                    return;
                }

                // The value 1 is written locally and the State binding is refreshed before the
                // same ID and value are published to ControlActionDone subscribers.
                m_PmControls.SetValue (PMID.BtnSetSimulationActive, 1d);
                RaisePropertyChanged (nameof (BtnSetSimulationState));

                m_EventHandlerControlActionDone.Raise (this, new EventArgs<ControlAction> (new ControlAction (PMID.BtnSetSimulationActive, 1d)));
            });

            //Open or close the modeless THC - Simulation - Window
            ShowThcSimulationWindowCommand = new RelayCommand<FrameworkElement>(e =>
            {
                // The container supplies the view model that was registered with the modeless
                // dialog service above, and GetRelatedView uses it to find the open window.
                var      modelessSimViewModel = SimpleIoc.Default.GetInstance<SimSettingsViewModel>();

                if (IsThcSimulationWindowOpen)
                {
                    ((IModelessDialogService)m_DialogService).Show (modelessSimViewModel, e, () => IsThcSimulationWindowOpen = false);
                    IsThcSimulationWindowOpen = true;
                    return;
                }

                ((IModelessDialogService)m_DialogService).GetRelatedView<SimSettingsViewModel>(modelessSimViewModel).Close ();
            });

            m_ClientVisualState                         = SimpleIoc.Default.GetInstance<ClientVisualState>();
            m_PresetViewModel                           = SimpleIoc.Default.GetInstance<OxyfuelPresetViewModel>();
            m_PmControls                                = SimpleIoc.Default.GetInstance<PmControls>();

            // Runs when the current item of the main-window view changes. It pushes that item into
            // the shared preset model and runs SelectCommand with PresetSelected unhooked, so the
            // selection does not come back as a PresetSelected event.
            void Prop (object sender, EventArgs e)
            {
                m_PresetViewModel.SelectPreset (AllPresetsOnMainWindowView.CurrentItem as OxyPreset);

                m_PresetViewModel.PresetSelected -= PresetSelectedEventHandler;
                m_PresetViewModel.SelectCommand.Execute (null);
                m_PresetViewModel.PresetSelected += PresetSelectedEventHandler;
            }

            PresetSelectedEventHandler = (s, m) => UtilityMethods.RunInDispatcherThread (() =>
            {
                // Prop is unhooked while the current item moves to the selected preset, so the
                // move does not re-select the same preset in the shared model.
                AllPresetsOnMainWindowView.CurrentChanged -= Prop;
                AllPresetsOnMainWindowView.MoveCurrentTo (m.Data);
                AllPresetsOnMainWindowView.CurrentChanged += Prop;
            });

            PresetLibraryImportedHandler = (s, e) => UtilityMethods.RunInDispatcherThread (() =>
            {
                AllPresetsOnMainWindowView.CurrentChanged -= Prop;

                // The current preset is remembered before Refresh. If an import removed it, the
                // current position is set to -1, which means no current item, and Save then
                // becomes unavailable.
                var preset = AllPresetsOnMainWindowView.CurrentItem as OxyPreset;
                AllPresetsOnMainWindowView.Refresh ();

                if (!AllPresetsOnMainWindowView.Contains (preset))
                {
                    AllPresetsOnMainWindowView.MoveCurrentTo (-1);
                }

                AllPresetsOnMainWindowView.CurrentChanged += Prop;
            });

            ControlsUpdatedEventHandler = (s, e) => 
            {
                // For example, when the set contains BtnSetSimulationActive, change notifications
                // are raised for both BtnSetSimulationEnabled and BtnSetSimulationState. IDs that
                // are not in the table are ignored.
                foreach (var id in m_ControlsToPropertyMapping.Keys)
                {
                    if (e.Data.Contains (id))
                    {
                        foreach (var property in m_ControlsToPropertyMapping[id])
                        {
                            RaisePropertyChanged (property);
                        }
                    }
                }
            };

            // Both handlers are attached before LoadPresets runs and before the view exists. Only
            // the closures that use AllPresetsOnMainWindowView need it to be set by the time they
            // are invoked.
            m_PresetViewModel.PresetSelected        += PresetSelectedEventHandler;
            m_PresetViewModel.PresetLibraryChanged  += PresetLibraryImportedHandler;

            var source = new CollectionViewSource { Source = m_PresetViewModel.AllPresetsView.SourceCollection };
            AllPresetsOnMainWindowView = source.View;                                            // If we don't have an extra ICollectionView, the Clearing of the SortDescription, will affect the other Views too.

            //sort the Presets on the main-window
            AllPresetsOnMainWindowView.SortDescriptions.Add (new SortDescription ("Metadata.Name", ListSortDirection.Ascending));

            AllPresetsOnMainWindowView.CurrentChanged += Prop;
            // Save is re-queried whenever the current preset changes (the command does not follow the CommandManager).
            AllPresetsOnMainWindowView.CurrentChanged += (s, e) => ((RelayCommand)SaveToCurrentPresetCommand).RaiseCanExecuteChanged ();

            // LoadPresets runs after PresetSelected and PresetLibraryChanged have handlers, so
            // selection or library events it raises reach this view model.
            m_PresetViewModel.LoadPresets ();

            #region CONTROLS/PROPERTY - MAPPING

            //every time a control changes, we update this property/mapping according to the CompositeID(s) given
            m_ControlsToPropertyMapping = new Dictionary<CompositeID, string[]>
            {
                { PMID.BtnSetSimulationActive, new [] { nameof (BtnSetSimulationEnabled), nameof (BtnSetSimulationState) } }
            };

            #endregion

            // The keyboard manager gets the same command under the button's ID, so a shortcut also
            // goes through the enabled check and the publish.
            SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands (new Dictionary<CompositeID, ICommand>
            {
                { PMID.BtnSetSimulationActive, SetSimulationCommand }
            });
        }
    }
}
