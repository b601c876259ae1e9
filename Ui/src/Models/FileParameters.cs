namespace Ui.Models
{
    using System;
    using Shared.Enumerations;

    /// <summary>
    /// Request to send the next block of the loaded G-code file.
    /// </summary>
    public class FileParameters : EventArgs
    {
        public bool SendRequested { get; set; }

        public CMDModifiers Modifiers { get; set; }
    }
}
