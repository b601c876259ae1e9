using Shared.Abstract;
using Ui.Enumerations;

namespace Ui.Models
{
  /// <summary>
  /// Model describing an event which was issued by the PluginManager.
  /// </summary>
  public class PluginManagerEventContext
  {
    #region Properties

    /// <summary>
    /// Gets or sets the type of the data.
    /// PayLoad is dependent from the type of the event
    /// </summary>
    public PluginManagerEventType Type { get; set; }

    /// <summary>
    /// Gets a reference to the originator of this event instance.
    /// Allows the recipient to know who sent the event instance.
    /// </summary>
    public IPluginContext Source { get; set; }

    /// <summary>
    /// Gets or sets the payload.
    /// </summary>
    /// <value>The payload.</value>
    public object Payload { get; set; }
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PluginManagerEventContext" /> class.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="source">The source.</param>
    /// <param name="payload">The payload.</param>
    public PluginManagerEventContext(PluginManagerEventType type, IPluginContext source = null, object payload = null)
    {
      // Only Type is required; Source and Payload default to null, so recipients must handle
      // events with no originator or no data.
      Type = type;
      Source = source;
      // Payload is untyped, and its content depends on Type, so recipients cast it according to
      // the event type.
      Payload = payload;
    }
    #endregion
  }
}
