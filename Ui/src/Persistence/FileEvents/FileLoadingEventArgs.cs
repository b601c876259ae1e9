namespace Ui.Persistence.FileEvents
{
    using System;

    /// <summary>
    /// Raised before a G-code file is read.
    /// </summary>
    public class FileLoadingEventArgs : EventArgs
    {
        public enum LoadSource
        {
            File,
            Stream
        }

        public FileLoadingEventArgs(LoadSource source, string fileName)
        {
            this.Source = source;
            this.FileName = fileName;
        }

        public LoadSource Source { get; }

        public string FileName { get; }
    }
}
