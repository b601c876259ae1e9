/*
 * Wraps just a Header, supplied by its single constructor; there is no parameterless constructor.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class FileReadyToClose
    {
        public CMDHeader Header { get; set; }

        public FileReadyToClose(CMDHeader header)
        {
            this.Header = header;
        }
    }
}
