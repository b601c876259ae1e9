/*
 * Serializable record pairing old and new hash bytes, fixed at construction, with a header that
 * can be set afterwards.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class AccessControlChangePwdAction
    {
        public CMDHeader Header { get; set; }
        public byte[] NewHash { get; private set; }
        public byte[] OldHash { get; private set; }

        /// <summary>
        /// Keeps the array references as given; null is accepted.
        /// </summary>
        public AccessControlChangePwdAction(byte[] oldHash, byte[] newHash)
        {
            OldHash = oldHash;
            NewHash = newHash;
        }
    }
}
