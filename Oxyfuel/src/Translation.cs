namespace Oxyfuel
{
    /// <summary>
    /// Texts of the module's exceptions.
    /// </summary>
    internal static class Translation
    {
        /// <summary>
        /// Gets the name of the oxyfuel configuration view model.
        /// </summary>
        internal static string OxyConfigurationViewModel => "OxyConfigurationViewModel";

        /// <summary>
        /// Gets the message of the exception thrown when a map of the configuration view model is
        /// created twice; {0} is the view model's name.
        /// </summary>
        internal static string Oxyfuel_ViewModels_OxyConfigurationViewModel_AlreadyCreated_Exception => "{0}: already created.";
    }
}
