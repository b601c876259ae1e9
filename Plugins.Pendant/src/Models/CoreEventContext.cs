namespace Plugins.Pendant.Models {

    /// <summary>
    /// Context of a core event.
    /// </summary>
    public class CoreEventContext {

        /// <summary>
        /// The Event Type
        /// </summary>
        private CoreEventType _eventType;

        /// <summary>
        /// The payload (Can be null)
        /// </summary>
        private object _payload;

        /// <summary>
        /// Gets the payload.
        /// </summary>
        /// <value>
        /// The payload.
        /// </value>
        public object Payload
        {
            // There is no setter, so the payload is fixed once the context is constructed.
            get
            {
                return _payload;
            }
        }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public CoreEventType EventType
        {
            // The event type is likewise read-only after construction.
            get
            {
                return _eventType;
            }
        }

        /// <summary>
        /// Constructs a new core event context
        /// </summary>
        /// <param name="type">The event type</param>
        /// <param name="payload">The payload (Can be null)</param>
        public CoreEventContext(CoreEventType type, object payload = null) {
            // A null payload is allowed and stored as null. Handlers have to check for it before
            // use.
            _eventType = type;
            _payload = payload;
        }
    }
}
