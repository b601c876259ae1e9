using System;
using System.IO;
using Visualization.Deserialization.Structures;
using VisualizationControl;

namespace Visualization.Deserialization
{
    /// <summary>
    /// Reads a model from the stream that the server sends on its 3-D port. The stream is the 52-byte
    /// model info (VisualizationData.LoadModelInfo: byte 1 flags the bounds over every move, byte 2
    /// the bounds over the non-traverse moves, bytes 0 and 3 are zero, then 12 floats from offset 4),
    /// followed by the CmdTrajectory records back to back until the server closes the stream.
    /// </summary>
    public static class Deserializer
    {
        private const int ModelInfoSize = 52;
        private const int ChunkSize = 64 * 1024;

        /// <summary>
        /// Raised with the stream once a model has been read to its end.
        /// </summary>
        public static event Action<Stream> DataLoaded;

        /// <summary>
        /// Reads the stream into a new VisualizationData, which LoadedModel fronts from the start, so the
        /// records count up in LoadedModel.itemsLoaded as they arrive. When isCanceled turns true the load
        /// stops, the model read so far is dropped and false is returned.
        /// </summary>
        internal static bool Load(Stream stream, Func<bool> isCanceled)
        {
            VisualizationData data = new VisualizationData();
            LoadedModel.data = data;

            byte[] modelInfo = new byte[ModelInfoSize];
            int infoRead = 0;
            int read;
            while (infoRead < ModelInfoSize && (read = stream.Read(modelInfo, infoRead, ModelInfoSize - infoRead)) > 0)
                infoRead += read;
            data.LoadModelInfo(modelInfo);

            byte[] buffer = new byte[ChunkSize];
            while (!isCanceled() && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                byte[] chunk = new byte[read];
                Buffer.BlockCopy(buffer, 0, chunk, 0, read);
                data.AddData(chunk);
            }

            if (isCanceled())
            {
                LoadedModel.data = new VisualizationData();
                return false;
            }
            DataLoaded?.Invoke(stream);
            return true;
        }
    }
}
