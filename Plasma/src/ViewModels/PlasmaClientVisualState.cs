/*
 * A view model that exposes THC mode, module licensing state and probe input configuration to the
 * UI, and keeps bindings current by raising property change notifications. In its constructor it
 * takes PmControls from the IoC container, subscribes to its feature changes, builds the dismissal
 * command and the control-to-property map, and registers for device selection messages.
 * Controls-updated events are turned into notifications only for the properties mapped to the
 * control IDs they carry.
 */
namespace Plasma.ViewModels
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using Common.EventArgs;
   using EvlaRix.Model;
   using Shared.Models;
   using System.Windows.Input;
   using GalaSoft.MvvmLight;
   using GalaSoft.MvvmLight.Command;
   using GalaSoft.MvvmLight.Ioc;
   using GalaSoft.MvvmLight.Messaging;
   using Plasma.Models;
   using Ui.Abstract;
   using Ui.Core;
   using Ui.ViewModels;

   using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;

   public class PlasmaClientVisualState : ViewModelBase, IControlsUpdatedEventSubscriber
   {
      /// <summary>
      /// Set once to OnControlsUpdatedEvent and returned unchanged by ControlsUpdatedEventHandler,
      /// so the same delegate can be both added and removed.
      /// </summary>
      private readonly EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventEventsMap;
      private readonly PmControls _pmControls;
      /// <summary>
      /// For each control ID, the property names to re-raise when an update names that ID.
      /// </summary>
      private readonly Dictionary<CompositeID, string[]> _controlPropertiesBindingMap;
      private Enumerations.ThcMode _currentThcMode;
      /// <summary>
      /// True once the unlicensed notice has been dismissed; ModuleUnlicVisible negates it.
      /// </summary>
      private bool _isModuleUnlicVisible;
      private readonly ICommand _moduleUnlicActionCmd;

      public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
      {
         get { return this.ControlsUpdatedEventEventsMap; }
      }

      public bool IsExternalThcUsed
      {
         get { return this.CurrentThcMode == Enumerations.ThcMode.External; }
      }

      public Enumerations.ThcMode CurrentThcMode
      {
         get { return this._currentThcMode; }
         set
         {
            // IsExternalThcUsed is derived from this value, so it needs its own notification.
            this.Set(() => this.CurrentThcMode, ref this._currentThcMode, value);
            this.RaisePropertyChanged("IsExternalThcUsed");
         }
      }

      public bool IsModuleLicensed
      {
         get { return this._pmControls.FeatureIsActive(LicenseCode.AnalogDataAcquisition) || this._pmControls.FeatureIsActive(LicenseCode.AmbientTemperatureMonitoring); }
      }

      public bool ModuleUnlicVisible
      {
         // Example: unlicensed and not dismissed gives true; after the command runs it gives
         // false.
         get { return !this.IsModuleLicensed && !this._isModuleUnlicVisible; }
      }

      public bool IsAnyProbeInputConfigured
      {
         get { return this._pmControls.IsActive(PMID.LedAnyProbeInputConfigured); }
      }

      public ICommand ModuleUnlicActionCmd
      {
         get { return this._moduleUnlicActionCmd; }
      }

      public PlasmaClientVisualState()
      {
         // In the designer the constructor stops here, so _pmControls and the command stay null.
         if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
         {
            return;
         }

         this._pmControls = SimpleIoc.Default.GetInstance<PmControls>();

         this._pmControls.ActiveFeaturesChanged += (sender, args) =>
         {
            this.RaisePropertyChanged("IsModuleLicensed");
            this.RaisePropertyChanged("ModuleUnlicVisible");
         };

         // Assigned to the field directly, so no change notification is raised at construction.
         this._currentThcMode = Enumerations.ThcMode.Manual;

         this._moduleUnlicActionCmd = new RelayCommand(() =>
         {
            this._isModuleUnlicVisible = true;
            this.RaisePropertyChanged("ModuleUnlicVisible");
         });

         this._controlPropertiesBindingMap = new Dictionary<CompositeID, string[]>
         {
            {PMID.LedAnyProbeInputConfigured, new[] {"IsAnyProbeInputConfigured"}},
         };

         this.ControlsUpdatedEventEventsMap = this.OnControlsUpdatedEvent;

         Messenger.Default.Register<PropertyChangedMessage<bool>>(this,
            message =>
            {
               // A device selection change clears the dismissal, so the notice can show again for
               // the newly selected device.
               if (message.PropertyName == ConfigurationDataViewModel.SelectedDeviceProperty)
               {
                  this._isModuleUnlicVisible = false;
                  this.RaisePropertyChanged("ModuleUnlicVisible");
               }
            });
      }

      /// <summary>
      /// Null args or data are ignored. Example: an update set holding LedAnyProbeInputConfigured
      /// raises IsAnyProbeInputConfigured, and IDs missing from the map raise nothing.
      /// </summary>
      private void OnControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> e)
      {
         if (e == null || e.Data == null)
         {
            return;
         }

         foreach (CompositeID controlID in this._controlPropertiesBindingMap.Keys)
         {
            if (e.Data.Contains(controlID))
            {
               for (int i = 0; i < this._controlPropertiesBindingMap[controlID].Length; i++)
               {
                  this.RaisePropertyChanged(this._controlPropertiesBindingMap[controlID][i]);
               }
            }
         }
      }
   }
}
