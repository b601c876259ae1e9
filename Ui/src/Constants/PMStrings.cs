namespace Ui.Constants
{
    /// <summary>
    /// Keys of the localized texts about the client settings file.
    /// </summary>
    public static class PMStrings
    {
        public const string CFG_ErrorLoadingAnyOtherWays = nameof(CFG_ErrorLoadingAnyOtherWays);
        public const string CFG_ReadAccessRequired = nameof(CFG_ReadAccessRequired);
        public const string CFG_WantToRevertToDefault = nameof(CFG_WantToRevertToDefault);
        public const string CFG_CantAccessFile = nameof(CFG_CantAccessFile);
        public const string CFG_NoWriteAccess = nameof(CFG_NoWriteAccess);
        public const string Xam_SaveDialog_Title = nameof(Xam_SaveDialog_Title);
        public const string Macro = nameof(Macro);
    }
}
