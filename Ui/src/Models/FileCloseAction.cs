/*
 * Mutable message holding a Header and a hash, both null until assigned.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class FileCloseAction
    {
        public CMDHeader Header { get; set; }
        public byte[] Hash { get; set; }

        public FileCloseAction() { }
    }
}
