/*
 * Describes a file by header, hash, sizes and path; the full constructor copies each argument into
 * its property, and the empty one leaves every property at its default.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class FileReadyAction
    {
        public CMDHeader Header { get; set; }
        public uint FileSize { get; set; }
        public byte[] Hash { get; set; }
        public uint FileLength { get; set; }
        /// <summary>
        /// FilePathLength is stored as given and is not compared with FilePath.Length.
        /// </summary>
        public uint FilePathLength { get; set; }
        public String FilePath { get; set; }

        public FileReadyAction(CMDHeader header, uint fileSize, byte[] hash, uint fileLength, uint filePathLength, String filePath)
        {
            this.Header = header;
            this.FileSize = fileSize;
            this.Hash = hash;
            this.FileLength = fileLength;
            this.FilePathLength = filePathLength;
            this.FilePath = filePath;
        }

        public FileReadyAction() { }
    }
}
