namespace Ui.Constants
{
    /// <summary>
    /// Names of the root and the section elements of the client configuration file.
    /// </summary>
    public static class PMClientConfig
    {
        public const string RootName = "ClientConfig";
        public const string SystemConfig = "System";
        public const string FileConfig = "Files";
        public const string NetworkConfig = "Network";
    }
}
