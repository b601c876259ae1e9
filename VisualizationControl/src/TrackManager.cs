/*
 * Indexes the loaded trajectory commands by ID. PrecalcThresholds must run first: it sorts item
 * numbers by ID into numsArray and builds idOffsets, which maps each ID to its first position in
 * that order, or to -1. The two lookups read contiguous blocks of numsArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Visualization.Deserialization.Structures;

namespace VisualizationControl
{
	class TrackManager
	{
		public int threshold;
		public int arrayThreshold;
		public int[] idOffsets;
		public int[] numsArray;

		public int[] arrayThresholds;

		/// <summary>
		/// Заполняет массив idOffsets
		/// </summary>
		public void PrecalcThresholds(IEnumerable<CmdTrajectory> list, System.Threading.CancellationToken cancellationToken)
		{
			int itemsCount = Visualization.Deserialization.Structures.LoadedModel.itemsLoaded;
			int[] ids = new int[itemsCount];
			numsArray = new int[itemsCount];
			for (int num = 0; num < itemsCount; num++)
			{
				if (cancellationToken.IsCancellationRequested) break;
				CmdTrajectory item = new CmdTrajectory(num);
				numsArray[num] = num;
				ids[num] = (int)item.ID;
			}
			// The IDs are sorted with numsArray as the companion array, e.g. ids [5,2,5] with nums
			// [0,1,2] become [2,5,5] and [1,0,2]; the order within equal IDs is not guaranteed.
			Array.Sort(ids, numsArray);

			int arrSize;
			// When there are no items, the table has length zero and every lookup finds nothing.
			if (ids.Length == 0)
			{
				arrSize = -1;
			}
			else
			{
				arrSize = ids[ids.Length - 1];
			}
			idOffsets = new int[arrSize + 1];
			for (int i = 0; i < idOffsets.Length; i++)
			{
				idOffsets[i] = -1;
			}

			int id;
			for (int i = 0; i < ids.Length; i++)
			{
				id = ids[i];
				// Sorting groups equal IDs together, so only the first position of each ID is
				// stored.
				if (idOffsets[id] == -1) idOffsets[id] = i;
			}
		}

		/// <summary>
		/// Возвращает первый найденный элемент по id в виде CmdTrajectory cmdTraj
		/// </summary>
		/// <param name="id"> Искомый id</param>
		/// <param name="cmdTraj">Найденный item по пути в модели</param>
		public bool FindItemById(int id, out CmdTrajectory cmdTraj)
		{
			bool res = false;
			cmdTraj = new CmdTrajectory();
			if (id < 0) return false;
			// An absent id falls forward to the next larger ID that is present, and the lowest
			// item number with that ID is returned.
			for (int i = id; i < idOffsets.Length; ++i)
			{
				if (idOffsets[i] != -1)
				{
					res = true;
					var items = FindAllItemsById(i);
					cmdTraj.num = items.Min(x => x.num);
					break;
				}
			}
			return res;
		}

		/// <summary>
		/// Возвращает все элементы с таким id
		/// </summary>
		/// <param name="id">искомый id</param>
		public List<CmdTrajectory> FindAllItemsById(int id)
		{
			List<CmdTrajectory> items = new List<CmdTrajectory>();
			if (id < 0) return items;
			if (id > idOffsets.Length - 1) return items;
			if (idOffsets[id] == -1) return items;
			int startIdIndex = idOffsets[id];
			int endIdIndex = numsArray.Length - 1;

			// A block ends just before the next present ID, or at the end of numsArray. For
			// example, ids [2,5,5,7] give offsets 0, 1 and 3, so ID 5 spans positions 1 to 2.
			for (int i = id + 1; i < idOffsets.Length; ++i)
			{
				if (idOffsets[i] != -1)
				{
					endIdIndex = idOffsets[i] - 1;
					break;
				}
			}

			for (int i = startIdIndex; i <= endIdIndex; i++)
			{
				items.Add(new CmdTrajectory(numsArray[i]));
			}

			return items;
		}
	}
}
