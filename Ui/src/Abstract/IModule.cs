using System;
using System.Collections.Generic;
using System.Linq;

namespace Ui.Abstract
{
	/// <summary>
	/// Module interface. Must be implemented by all extension components.
	/// </summary>
	public interface IModule
	{
		/// <summary>
		/// Event handler updating PM controls with Core's controller status.
		/// </summary>
		event EventHandler<Common.EventArgs.EventArgs<HashSet<Shared.Models.CompositeID>>> PmControlsReady;
		/// <summary>
		/// Event handler that indicates updated settings for the module, so the module can go
		/// and read them from the central configuration using its own initialization routines. 
		/// </summary>
		event EventHandler<Ui.Models.SettingsUpdatedEventArgs> ModuleSettingsUpdated;

		/// <summary>
		/// Performs all initialization related to module loading at startup time.
		/// </summary>
		void Initialize();
        /// <summary>
		/// Is called by another module if this module has module-specific commands
		/// attached to its own command line entries. This function handles all of
		/// those commands.
		/// </summary>
		void Execute(object[] args);

		/// <summary>
		/// Provides logic for module to slow down its activity.
		/// </summary>
		void Deactivate();

        /// <summary>
        /// Returns a type of the current module.
        /// </summary>
        Shared.Enumerations.ModuleType GetModuleType();
		/// <summary>
		/// Returns module ID.
		/// </summary>
        string GetId();
		
		/// <summary>
		/// Provides a correct list of supported axes from the SuppliedAxes class.
		/// This is required because MGN-X supports 6 axes. However, there are non
		/// dynamic 2nd Y1, Y2 axes. They are simulated before sent to the Core, but
		/// or not visualized but controlled by the machine's hardware internally.
		/// </summary>
        Common.Collections.Axis[] GetSupportedAxes();
	}
}
