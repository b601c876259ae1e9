using System;
using Common.EventArgs;
using Common.Resources;
using Common.Resources.Languages;
using Common.Themes;
using Common.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Resources;
using Plugins.Pendant.ViewModels;
using Shared.Abstract;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.Pendant
{
    /// <summary>
    /// Entry point of the pendant plug-in. The host creates it, activates it with its working
    /// directory and passes host information in; the core answers through the methods below,
    /// each of which raises PluginStateChanged for the host.
    /// </summary>
    public class PluginMain : IPlugin
    {
        private PendantCore _core;

        public event EventHandler<EventArgs<PluginState>> PluginStateChanged;

        /// <summary>
        /// args[0] is the working directory (the plug-ins folder).
        /// </summary>
        public bool Activate(object[] args)
        {
            var workingDirectory = args != null && args.Length > 0 ? args[0] as string : null;
            LoadResources();
            Start(workingDirectory);
            ConnectMainViewModel();
            return true;
        }

        public bool Execute(object[] args)
        {
            _core.RequestMainWindow();
            OnPluginStateChanged(new PluginState(PluginEventType.Executed));
            return true;
        }

        public bool Deactivate()
        {
            _core.Shutdown();
            UnloadUserInterface();
            return true;
        }

        public bool UpdateHostInfo(HostInfoContext context)
        {
            _core.HandleHostInfoUpdates(context);
            return true;
        }

        public string GetName()
        {
            return "Pendant";
        }

        public string GetDescription()
        {
            return "Jog wheels, pendants and gamepads";
        }

        public string GetPluginID()
        {
            return "6f0c2d4e-8a51-4f7b-9c3e-2b1d5a7e9f40";
        }

        public string GetPluginVersion()
        {
            return "1.0.0.0";
        }

        public bool GetIsExecutable()
        {
            return true;
        }

        #region Called by the core

        public void SendControlAction(ControlAction action)
        {
            OnPluginStateChanged(new PluginState(PluginEventType.ControlActionDone, action));
        }

        public void SubscribeToControlsChanges(CompositeID[] controls)
        {
            OnPluginStateChanged(new PluginState(PluginEventType.SubscribeForUpdates, new ControlsSubscriptionPackage(controls)));
        }

        public void DeactivationComplete()
        {
            OnPluginStateChanged(new PluginState(PluginEventType.Deactivated));
        }

        #endregion

        /// <summary>
        /// Starts the core, then tells the host the plug-in is active and asks for every action
        /// it offers; the core picks those of the loaded module.
        /// </summary>
        internal void Start(string workingDirectory)
        {
            _core = SimpleIoc.Default.GetInstance<PendantCore>();
            _core.Start(this, workingDirectory);
            OnPluginStateChanged(new PluginState(PluginEventType.Activated));
            OnPluginStateChanged(new PluginState(PluginEventType.RequestAvailableControls,
                new PluginAvailableControlsRequest(PMControlType.NotDefined, ModuleType.All)));
        }

        /// <summary>
        /// Registers the services and view models and merges the plug-in's dictionaries into the
        /// host application; the default profiles need its strings.
        /// </summary>
        private static void LoadResources()
        {
            // The locators' static constructors do the registrations; the plug-in's visual state
            // reads Common's.
            new CommonViewModelLocator();
            new ViewModelLocatorContext();

            // The managers registered by the locator already hold the plug-in's languages and
            // themes; the host's culture and theme replace these once it sends its visual state.
            var localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();
            localizationManager.SetApplicationCulture(localizationManager.CurrentCulture);
            SimpleIoc.Default.GetInstance<ThemeManager>().ApplyTheme(PluginConstants.FallbackThemeId);
            ResourceManager.Instance.MergeToApplicationResources(ResourceListBuilder.GetResources);
        }

        /// <summary>
        /// Creates the main view model, which copies the settings the core has loaded, and
        /// connects it with the core.
        /// </summary>
        private static void ConnectMainViewModel()
        {
            var locator = new ViewModelLocatorContext();
            var viewModel = locator.PendantMainViewModel;
            var core = locator.PendantCore;
            viewModel.UserEventFired += core.UserEventsHandler;
            core.CoreEventFired += viewModel.CoreEventsHandler;

            // Creating the keyboard manager registers its key handlers for the plug-in's windows.
            SimpleIoc.Default.GetInstance<PendantKeyboardManager>();
        }

        private static void UnloadUserInterface()
        {
            var locator = new ViewModelLocatorContext();
            var viewModel = locator.PendantMainViewModel;
            var core = locator.PendantCore;
            viewModel.UserEventFired -= core.UserEventsHandler;
            core.CoreEventFired -= viewModel.CoreEventsHandler;
            locator.Cleanup();
        }

        private void OnPluginStateChanged(PluginState state)
        {
            PluginStateChanged?.Invoke(this, new EventArgs<PluginState>(state));
        }
    }
}
