/*
 * Collects trajectory bytes as they arrive and indexes where each complete command starts. AddData
 * appends a block and reparses from the last complete command; itemsLoaded rises only once all of
 * a command's bytes are present. LoadModelInfo decodes a separate fixed header.
 */
using System;
using Visualization.Deserialization.Structures;

namespace VisualizationControl
{
    internal class VisualizationData
    {
        public FragmentedBufferByte dataArray = new FragmentedBufferByte();
        public volatile int itemsLoaded = 0;

        // размерность массива позиций по умолчанию
        // constsize = 32 * 64 * 1024
        private const int offsetsInitialSize = 2097152;
        /// <summary>
        /// Step by which the offset array grows when full; Array.Resize keeps the existing offsets.
        /// </summary>
        private const int offsetsStepSize = 5242880;
        public int[] offsetsCmdTraj = new int[offsetsInitialSize];

        private int consumedSize = 0;

		public ModelInfo modelInfoFromServer;

        /// <summary>
        /// Добавляет новый блок в буфер с траекторией
        /// </summary>
        public void AddData(byte[] buf)
        {
            dataArray.AddData(buf);
            consumedSize += buf.Length;
            ParseIncomingData();
        }

        /// <summary>
        /// Расширяет буфер offsetsCmdTraj
        /// </summary>
        private void ExpandOffsetsArray()
        {
            int newSize = offsetsCmdTraj.Length + offsetsStepSize;
            Array.Resize(ref offsetsCmdTraj, newSize);
        }

        /// <summary>
        /// Определяет количество прочитанных команд движения, записывает их смещения в offsetsCmdTraj
        /// и увеличивает счетчик itemsLoaded
        /// </summary>
        private void ParseIncomingData()
        {
            // Parsing resumes at the last complete command, or at -1 when nothing is loaded yet,
            // so the first command starts at byte 0.
            CmdTrajectory cmdTraj = new CmdTrajectory(itemsLoaded - 1);
            while (true)
            {
                int currentItemStart;
                if (cmdTraj.num == -1) currentItemStart = 0;
                else currentItemStart = offsetsCmdTraj[cmdTraj.num] + cmdTraj.Size;
                cmdTraj.num++;

                if ((itemsLoaded + 1) > offsetsCmdTraj.Length)
                    ExpandOffsetsArray();
                // The offset is stored before the completeness check; if the command is still
                // incomplete, the same slot is rewritten on the next call.
                offsetsCmdTraj[itemsLoaded] = currentItemStart;

                int currentItemSize = consumedSize - currentItemStart;
                // The bytes available to this command are everything received after its start.
                if (cmdTraj.IsCompleted(currentItemSize))
                {
                    itemsLoaded++;
                }
                else
                {
                    break;
                }
            }
            
        }

		public void LoadModelInfo(byte[] data)
		{
			// 52 bytes hold a 4-byte header and twelve 4-byte floats; shorter data is ignored and
			// leaves any earlier info in place.
			if (data.Length < 52) return;
			modelInfoFromServer = new ModelInfo();

			// Header byte 1 flags the box at bytes 4–27 and byte 2 the one at 28–51; a box whose
			// flag is zero keeps its ModelInfo defaults.
			if (data[1] != 0)
			{
				modelInfoFromServer.minX = BitConverter.ToSingle(data, 4 + 0 * 4);
				modelInfoFromServer.minY = BitConverter.ToSingle(data, 4 + 1 * 4);
				modelInfoFromServer.minZ = BitConverter.ToSingle(data, 4 + 2 * 4);
				modelInfoFromServer.maxX = BitConverter.ToSingle(data, 4 + 3 * 4);
				modelInfoFromServer.maxY = BitConverter.ToSingle(data, 4 + 4 * 4);
				modelInfoFromServer.maxZ = BitConverter.ToSingle(data, 4 + 5 * 4);
			}
			if (data[2] != 0)
			{
				modelInfoFromServer.noTr_minX = BitConverter.ToSingle(data, 4 + 6 * 4);
				modelInfoFromServer.noTr_minY = BitConverter.ToSingle(data, 4 + 7 * 4);
				modelInfoFromServer.noTr_minZ = BitConverter.ToSingle(data, 4 + 8 * 4);
				modelInfoFromServer.noTr_maxX = BitConverter.ToSingle(data, 4 + 9 * 4);
				modelInfoFromServer.noTr_maxY = BitConverter.ToSingle(data, 4 +10 * 4);
				modelInfoFromServer.noTr_maxZ = BitConverter.ToSingle(data, 4 +11 * 4);
			}
			
		}
    }
}
