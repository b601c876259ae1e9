/*
 * Exposes the current oxyfuel mode, its localized name and the state of the module license prompt
 * to bound views, reading values and active features from the PmControls instance resolved in the
 * constructor. Change notifications come from the manager's feature-change event, language
 * switches, device-selection messages over the MvvmLight messenger, the prompt's dismiss command,
 * and control updates passed to ControlsUpdatedEventHandler. Control updates are turned into
 * property names through a fixed table. The mode and license answers are read from the manager on
 * every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Oxyfuel.Enumerations;
using EvlaRix.Model;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.ViewModels;

namespace Oxyfuel.ViewModels
{
    public partial class OxyClientVisualState : ViewModelBase, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Assigned in the constructor to UpdateBindingsSubscribedToControlsUpdatedEvent; its data
        /// is the set of control IDs that changed.
        /// </summary>
        public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Maps each watched control ID to the property names to raise when that ID appears in a
        /// controls-updated set.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _propertiesByIdToNotify;

        private readonly PmControls _manager;
        public bool IsModuleLicensed //if any of the license codes is valid, it means the module is licensed
        {
            get
            {
                return this._manager.FeatureIsActive(LicenseCode.ExternalZPilot)
                        || this._manager.FeatureIsActive(LicenseCode.ExternalZPro);
            }
        }

        
        private bool _moduleLicDialogDismissed = false;
        /// <summary>
        /// True only while neither license feature is active and the prompt has not been dismissed;
        /// the dismissal is cleared again when a SelectedDeviceProperty message arrives.
        /// </summary>
        public bool ModuleUnlicVisible
        {
            get { return !IsModuleLicensed && !this._moduleLicDialogDismissed; }
        }

        public OxyfuelMode CurrentOxyfuelMode
        {
            get
            {
                // The manager's value is cast to int first so that it can be converted to the
                // enum.
                return (OxyfuelMode)(int)this._manager.GetValue(Shared.Models.PMID.OxyMode);
            }
        }

        
        public bool IsExternalZMode
        {
            get
            {
                return this.CurrentOxyfuelMode == OxyfuelMode.ExternalZ;
            }
        }


        public string CurrentOxyfuelModeString
        {
            get
            {
                switch (this.CurrentOxyfuelMode)
                {
                    case OxyfuelMode.ExternalZ:
                        return Application.Current.TryFindResource("ExternalZ") as string;
                    case OxyfuelMode.UpDown:
                        return Application.Current.TryFindResource("UpDown") as string;
                    case OxyfuelMode.Manual:
                        return Application.Current.TryFindResource("Manual") as string;
                    // Any mode other than the three above, including values with no enum name,
                    // shows the RatioControl text; a missing or non-string resource yields null.
                    default:
                        return Application.Current.TryFindResource("RatioControl") as string;
                }
            }
        }


        public ICommand ModuleUnlicActionCmd { get { return _moduleUnlicCmd; } }
        private readonly ICommand _moduleUnlicCmd; 


        public OxyClientVisualState()
        {
            // In the designer no services are resolved and no events are subscribed, and the
            // fields set below stay unset.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                _manager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();
                _manager.ActiveFeaturesChanged += ManagerActiveFeaturesChanged;
            }
            else
            {
                return;
            }

            // Little bit manual for now, can assume derived VM if becaomes more generic
            _propertiesByIdToNotify = new Dictionary<CompositeID, string[]>()
            {
                {Shared.Models.PMID.OxyMode, new[]{ModeProperty, "CurrentOxyfuelModeString", OxyModeStatusHDWProperty } },
            };

          
            _moduleUnlicCmd = new RelayCommand(DismissModuleUnlicDialog);

            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Common.Resources.Languages.LocalizationManager>().LanguageChanged += this.LanguageChanged;

            ControlsUpdatedEventHandler = UpdateBindingsSubscribedToControlsUpdatedEvent;
            // Only bool property-change messages reach
            // PropertyChangedMessageManager_OnPropertyChanged, which then filters them by property
            // name.
            Messenger.Default.Register<PropertyChangedMessage<bool>>(this, PropertyChangedMessageManager_OnPropertyChanged);
        }

        private void LanguageChanged(object sender, Common.EventArgs.EventArgs<System.Globalization.CultureInfo> e)
        {
            // Raising the mode string again makes bindings look up the resource in the new
            // language.
            this.RaiseAllPropertyChanges();
            
        }


        private void ManagerActiveFeaturesChanged(object sender, EventArgs e)
        {
            // A license change can alter both the mode display and whether the unlicensed prompt
            // shows.
            this.RaisePropertyChanged(ModeProperty);
            this.RaisePropertyChanged(ModuleUnlicVisibilityProperty);

        }



        private void PropertyChangedMessageManager_OnPropertyChanged(PropertyChangedMessage<bool> m)
        {
            if (m.PropertyName == ConfigurationDataViewModel.SelectedDeviceProperty) //Another Hack, need to reset this vm flag if device is unselected/selected
            {
                // Clearing the flag lets the prompt show again for the newly selected device if
                // neither license is active.
                this._moduleLicDialogDismissed = false;
                RaisePropertyChanged(ModuleUnlicVisibilityProperty);

            }

        }

        private void DismissModuleUnlicDialog()
        {
            // Reached through ModuleUnlicActionCmd; the prompt stays hidden until the next
            // device-selection message resets the flag.
            this._moduleLicDialogDismissed = true;
            RaisePropertyChanged(ModuleUnlicVisibilityProperty);

        }

        private void ExtZSettingsVisibleNotifier(object sender, EventArgs e)
        {
            
        }


        private void UpdateBindingsSubscribedToControlsUpdatedEvent(object sender, Common.EventArgs.EventArgs<HashSet<CompositeID>> m)
        {

            foreach (var pId in _propertiesByIdToNotify.Keys)
            {
                // Example: an update set holding PMID.OxyMode raises ModeProperty,
                // CurrentOxyfuelModeString and OxyModeStatusHDWProperty, in that order; IDs that
                // are not in the table are ignored.
                if (m.Data.Contains(pId))
                {
                    for (int i = 0; i < _propertiesByIdToNotify[pId].Length; i++)
                    {
                        this.RaisePropertyChanged(_propertiesByIdToNotify[pId][i]);
                    }
                }
            }
        }

        internal void RaiseAllPropertyChanges()
        {
            // Raises just the localized mode name, the property whose text comes from language
            // resources.
            RaisePropertyChanged("CurrentOxyfuelModeString");
        }
        
    }
}
