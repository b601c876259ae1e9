/*
 * Holds a hash and a readonly flag, both fixed at construction by private setters.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class AccessControlSetReadonlyAction
    {
        public CMDHeader Header { get; set; }
        public byte[] Hash { get; private set; }
        public bool Readonly { get; private set; }

        /// <summary>
        /// Header stays null until a caller assigns it.
        /// </summary>
        public AccessControlSetReadonlyAction(byte[] hash, bool isReadonly)
        {
            Hash = hash;
            Readonly = isReadonly;
        }
    }
}
