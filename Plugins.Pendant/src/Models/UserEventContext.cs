/*
 * Pairs a user event type with an optional payload; both are fixed at construction and exposed
 * read-only.
 */
namespace Plugins.Pendant.Models {
    public class UserEventContext {
        private UserEventType _eventType;
        private object _payload;

        public object Payload {
            get { return _payload; }
        }

        public UserEventType EventType {
            get { return _eventType; }
        }

        /// <summary>
        /// Payload defaults to null when omitted.
        /// </summary>
        public UserEventContext(UserEventType type, object payload = null) {
            _eventType = type;
            _payload = payload;
        }
    }
}
