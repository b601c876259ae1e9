using Shared.Abstract;
using Shared.Models;
using System.Collections.Generic;
using System.Diagnostics;
using Ui.Enumerations;

namespace Ui.Models
{
  /// <summary>
  /// Model describing the state information for all plugins loaded by the PluginManager.
  /// </summary>
  public class PluginStateData
  {/// <summary>
	/// Get or set the plug-in state
	/// </summary>
    public PluginActualState State { get; set; }

    /// <summary>
    /// Get or set the set of subscribed control codeName. 
    /// </summary>
    public HashSet<CompositeID> SubscribedStringControls { get; set; }

    /// <summary>
    /// Get or set the set of subscribed control codeName. 
    /// </summary>
    public HashSet<CompositeID> SubscribedControls { get; set; }

    /// <summary>
    /// Gets or sets the controls available request.
    /// </summary>
    /// <value>The controls available request.</value>
    public PluginAvailableControlsRequest ControlsAvailableRequested { get; set; }

    /// <summary>
    /// Gets or sets the restart attempts.
    /// </summary>
    /// <value>The restart attempts.</value>
    public byte RestartAttempts { get; set; }

    /// <summary>
    /// Gets or sets the last check .
    /// </summary>
    /// <value>The last check in time.</value>
    public System.DateTime? LastCheckInTime { get; set; }

    /// <summary>
    /// Get or set a reference to the plug-in callback object.
    /// </summary>
    public IPluginManagerCallback ServiceCallback { get; set; }

    /// <summary>
    /// Gets or sets the starter process.
    /// </summary>
    /// <value>The starter process.</value>
    public Process StarterProcess { get; set; }

    #region construction

    /// <summary>
    /// Public ctor
    /// </summary>
    public PluginStateData()
    {
      // Uses the default equality of CompositeID, unlike SubscribedControls, so the two sets can
      // judge duplicate IDs differently.
      SubscribedStringControls = new HashSet<CompositeID>();
      // CustomCompositeIDComparer decides which IDs count as duplicates, so adding an ID it judges
      // equal to a stored one leaves the set unchanged. Both sets start empty rather than null,
      // but their setters can still replace them with null.
      SubscribedControls = new HashSet<CompositeID>(new CustomCompositeIDComparer());
    }
    #endregion
  }
}
