namespace Ui.Persistence.FileEvents
{
    using System;

    /// <summary>
    /// Raised when reading a G-code file has ended.
    /// </summary>
    public class FileLoadedEventArgs : EventArgs
    {
        public FileLoadedEventArgs(bool success, bool boundsChecked)
        {
            this.Success = success;
            this.BoundsChecked = boundsChecked;
        }

        public bool Success { get; }

        public bool BoundsChecked { get; }
    }
}
