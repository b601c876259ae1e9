namespace Plugins.Pendant.Models {

    /// <summary>
    /// Context of a controller event.
    /// </summary>
    public class ControllerEventContext {
        /// <summary>
        /// Both fields can be changed after construction, unlike in CoreEventContext, so a consumer
        /// may see a different type or payload than was first raised.
        /// </summary>
        private ControllerEventType _eventType;
        private object _payload;
        public object Payload {
            get {
                return _payload;
            }
            set {
                _payload = value;
            }
        }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public ControllerEventType EventType {
            get {
                return _eventType;
            }
            set {
                _eventType = value;
            }
        }

        /// <summary>
        /// The payload defaults to null, so a handler has to check it before casting.
        /// </summary>
        public ControllerEventContext(ControllerEventType type, object payload = null) {
            _eventType = type;
            _payload = payload;
        }
    }
}
