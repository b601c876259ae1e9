namespace Shared.Constants
{
    /// <summary>
    /// Log texts of the plug-in manager; {n} marks the values formatted in.
    /// </summary>
    public static class Messages
    {
        public const string InfoLookingForPluginsOnThread = "Looking for plug-ins on thread ";
        public const string InfoPluginEventReceived = "Plug-in event received: {0}";
        public const string InfoManagerPipeRegistered = "Plug-in '{0}' registered its pipe";
        public const string InfoManagerPipeDisconnected = "Plug-in '{0}' disconnected its pipe";
        public const string InfoPluginExecuted = "Plug-in '{0}' executed";
        public const string InfoPluginLastCheckIn = "Last plug-in check-in {0} ms ago";
        public const string InfoPluginAttemptingToRestart = "Attempting to restart plug-in {0}";
        public const string InfoDisposingPluginAliveTimer = "Disposing the plug-in alive timer";
        public const string InfoPluginAliveTimerDisposed = "Plug-in alive timer disposed";
        public const string InfoPluginAliveCheckScheduled = "{0}: plug-in alive check scheduled in {1} ms, every {2} ms";
        public const string InfoStoppingPluginAliveCheck = "Stopping the plug-in alive check";
        public const string InfoStopCheckPluginAliveTimer = "Plug-in alive check stopped";
        public const string InfoPluginStateChangeRequested = "Plug-in state change requested";
        public const string InfoPluginIdentifierFound = "Plug-in identifier found";
        public const string InfoPluginActivationRequested = "Plug-in activation requested";
        public const string InfoPluginDeactivationRequested = "Plug-in deactivation requested";
        public const string InfoPluginInstanceRunning = "Plug-in instance already running";
        public const string InfoPluginStarterProcess = "Starting the plug-in host with arguments: {0}";
        public const string InfoPluginHostProcessId = "Plug-in host process id: {0}";
        public const string InfoPluginDeactivationInitiated = "Plug-in deactivation started";
        public const string InfoPluginExecutionInitiated = "Plug-in execution started";
        public const string InfoKillPluginMessage = "Killing plug-in host process {0}";
        public const string WarnPluginNeverCheckedIn = "Plug-in never checked in";
        public const string ErrorPluginIsNotRunning = "Plug-in is not running";
        public const string ErrorPluginMaxRestartAttemptsReached = "Plug-in {0} reached the maximum of restart attempts";
        public const string PmUnableToCommunicateWithInstance = "Unable to communicate with the plug-in instance";
        public const string PmUnableToSendVisualState = "Unable to send the visual state to the plug-in";
    }
}
