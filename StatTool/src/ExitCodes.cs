namespace StatTool
{
    /// <summary>
    /// Log parsing exit code
    /// </summary>
    enum ExitCodes
    {
        /// <summary>
        /// The numeric value of each member is the process exit code, so existing members must keep
        /// their order.
        /// </summary>
        Success = 0,
        UnknownError,
        CmdArgsInvalid,
        WdirNotFound,
        UnsupportedOutFormat
    }
}
