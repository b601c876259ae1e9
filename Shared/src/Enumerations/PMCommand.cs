namespace Shared.Enumerations
{
    /// <summary>
    /// Values are explicit, so reordering keeps them stable. Codes 17 to 22 are not assigned here.
    /// </summary>
    public enum PMCommand : byte
    {
        ButtonPressed = 0,
        ButtonReleased = 1,
        ChangeStrVal = 2,
        ChangeNumVal = 3,
        Subscribe = 4,
        NotifyControlChanged = 5,
        Update3DModel = 6,
        FileReady = 7,
        FileNeeded = 8,
        CloseFile = 9,
        PinStateChanged = 10,
        AccessControlSetReadOnly = 11,
        AccessControlChangePwd = 12,
        AccessControlStatus = 13,
        LicenseData = 14,
        RequestHash = 15,
        DeviceLog = 16,

        FileReadyToOpen = 23,
        FileReadyToClose = 24 
    }
}
