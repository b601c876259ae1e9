namespace Ui.XmlConfiguration
{
    /// <summary>
    /// Outcome of reading the client configuration file.
    /// </summary>
    public enum LoadConfigStatus
    {
        Ok,
        ClientFileDoesntExist,
        IoError,
        InsufficientPrivilegies,
        ParsingError,
        UnknownError
    }
}
