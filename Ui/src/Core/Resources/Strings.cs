namespace Ui.Core.Resources
{
    /// <summary>
    /// Log and notification texts of the controller link (packet parsing and sending).
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Notification when the device answers with a hash request of its own.
        /// </summary>
        internal const string UiHandlerPeriph_UartOnSerialActionReceived_ERROR__Device_response_to_REQUEST_HASH_command_is_invalid_ = "ERROR: Device response to REQUEST_HASH command is invalid.";

        /// <summary>
        /// Warning for an unknown command; {0} is the command, {1} the payload bytes.
        /// </summary>
        internal const string UiHandlerPeriph_UartOnSerialActionReceived__Payload_or_Command_is_not_valid_ = "Payload or command is not valid. Command: {0}, payload: {1}";

        /// <summary>
        /// Separator of the payload bytes in the log.
        /// </summary>
        internal const string Common_Space = " ";

        /// <summary>
        /// Log text of a failed packet parse.
        /// </summary>
        internal const string Common_Error_ = "Error:";

        /// <summary>
        /// Log label of a packet whose control data is too short or malformed.
        /// </summary>
        internal const string Common_InvalidControlData = "Invalid control data";

        /// <summary>
        /// Warning when an access-control action reaches the sender empty.
        /// </summary>
        internal const string AccessControlOnlyInUi = "The access control action is empty and is not sent.";

        /// <summary>
        /// Log label of the access-control hash packets.
        /// </summary>
        internal const string AccessControlErrorHash = "AccessControl";
    }
}
