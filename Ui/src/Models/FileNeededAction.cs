/*
 * Holds a Header and a hash; both stay null until set.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class FileNeededAction
    {
        public CMDHeader Header { get; set; }
        public byte[] Hash { get; set; }

        public FileNeededAction() { }
    }
}
