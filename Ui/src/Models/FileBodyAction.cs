/*
 * Pairs a hash with a file's bytes and carries no Header.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class FileBodyAction
    {
        public byte[] Hash { get; set; }
        public byte[] File { get; set; }

        public FileBodyAction(byte[] hash, byte[] file)
        {
            this.Hash = hash;
            this.File = file;
        }

        /// <summary>
        /// Leaves both arrays null for later assignment.
        /// </summary>
        public FileBodyAction() { }
    }
}
