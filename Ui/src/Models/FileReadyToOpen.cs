/*
 * Same shape as the close notice: one Header, set by the constructor.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class FileReadyToOpen
    {
        public CMDHeader Header { get; set; }

        public FileReadyToOpen(CMDHeader header)
        {
            this.Header = header;
        }
    }
}
