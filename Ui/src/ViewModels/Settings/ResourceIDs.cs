namespace Ui.ViewModels.Settings
{
    /// <summary>
    /// Keys of the texts that the motor settings look up in the language dictionaries.
    /// </summary>
    internal static class ResourceIDs
    {
        public const string MaxFixedMotorsReachedErrorMsg = nameof(MaxFixedMotorsReachedErrorMsg);

        public const string MaxMotorsReachedErrorMsg = nameof(MaxMotorsReachedErrorMsg);

        public const string MaxMotorsReachedErrorTitle = nameof(MaxMotorsReachedErrorTitle);

        public const string MotorLimHighSiganlDescription = nameof(MotorLimHighSiganlDescription);

        public const string MotorLimiLowSiganlDescription = nameof(MotorLimiLowSiganlDescription);

        public const string MotorNoAssignedToAnyAxis = nameof(MotorNoAssignedToAnyAxis);

        public const string MotorRemoveConfirmMsg = nameof(MotorRemoveConfirmMsg);

        public const string MotorRemoveConfirmTitle = nameof(MotorRemoveConfirmTitle);

        public const string MotorSignalDirDescription = nameof(MotorSignalDirDescription);

        public const string MotorSignalHomeDescription = nameof(MotorSignalHomeDescription);

        public const string MotorText = nameof(MotorText);

        public const string SigRemoveConfirmTitle = nameof(SigRemoveConfirmTitle);

        public const string SigRemoveFromMotorConfirmMsg = nameof(SigRemoveFromMotorConfirmMsg);

        public const string SignalEnableDescription = nameof(SignalEnableDescription);
    }
}
