/*
 * Decides whether a toolpath looks like a surface made of parallel passes, finds the axis the
 * passes follow and their average spacing. AnalizeModel samples points from each non-traverse
 * command twice, first through CheckPointFirstIter and then through CheckPointSecondIter. Both
 * helpers share the counters and the previous point stored on the ModelSurfaceInfo instance. The
 * first pass sets the orientation and the expected run length that the second pass depends on, so
 * the passes must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Visualization.Deserialization.Structures;

namespace VisualizationControl
{
	class StructuresSurface
	{

		public class ModelSurfaceInfo
		{
			/// <summary>
			/// After AnalizeModel this is the mean jump between passes; during the second pass it
			/// holds the running sum of those jumps.
			/// </summary>
			public float d;
			public Orientation orientation;

			private int totalPoints;
			private int changedLinePointsHorizontal;
			private int changedLinePointsVertical;
			private float prevX, prevY;
			public bool IsSurface;

			private int avgSequenceLength;
			private int cntSequence;

			private int cntTurns;

			public int hmWidth;
			public int hmHeight;
			public float[,] heightMap;

			public static ModelSurfaceInfo AnalizeModel(IEnumerable<CmdTrajectory> list, System.Threading.CancellationToken cancellationToken, int iterations = 4)
			{
				ModelSurfaceInfo modelInfo = new ModelSurfaceInfo();
				// With fewer than three commands the model is reported as not a surface, and the
				// other results keep their default values.
				if (list.Count() < 3)
				{
					modelInfo.IsSurface = false;
					return modelInfo;
				}
				bool firstCmd = true;
				foreach (var item in list)
				{
					if (cancellationToken.IsCancellationRequested) break;
					CmdTrajectory cmdTraj = item;

					if (item.interpType != InterpType.INTERP_TYPE_TRAVERSE)
					{
						switch (cmdTraj.curveBaseTypeID)
						{
							case CurveBaseTypeID.ITEM_LINEAR:
								{
									// Only the first sampled command contributes its start point;
									// after that, only end points are sampled.
									if (firstCmd)
									{
										CheckPointFirstIter(modelInfo, cmdTraj.Start);

										firstCmd = false;
									}
									CheckPointFirstIter(modelInfo, cmdTraj.End);
								}
								break;
							case CurveBaseTypeID.ITEM_CIRCLE:
							case CurveBaseTypeID.ITEM_SPLINE:
								if (firstCmd)
								{
									CheckPointFirstIter(modelInfo, cmdTraj.Point(0));

									firstCmd = false;
								}
								// Curves are sampled at parameters 1/iterations up to 1; with the
								// default of 4 these are 0.25, 0.5, 0.75 and 1.0.
								for (int i = 0; i < iterations; i++)
								{
									float dx = (float)i / iterations;
									float ddx = 1.0f / iterations;
									var vec = cmdTraj.Point(dx + ddx);
									CheckPointFirstIter(modelInfo, vec);
								}
								break;
						}
					}
				}
				// The coordinate that changes least is the one held along each pass, so the
				// smaller count picks the orientation; a tie gives Horizontal.
				int minValue = Math.Min(modelInfo.changedLinePointsHorizontal, modelInfo.changedLinePointsVertical);
				if (minValue == modelInfo.changedLinePointsHorizontal)
				{
					modelInfo.orientation = StructuresSurface.Orientation.Horizontal;
				}
				else
					modelInfo.orientation = StructuresSurface.Orientation.Vertical;
				// The model counts as a surface when under 4% of points change that coordinate,
				// e.g. 30 changes in 1000 points gives 0.03.
				if ((float)minValue / modelInfo.totalPoints < 0.04f)
				{
					modelInfo.IsSurface = true;
				}
				else
				{
					modelInfo.IsSurface = false;
				}
				// Fewer than 10 changes counts as too few passes; this also keeps the division
				// below from dividing by zero.
				if (minValue < 10)
				{
					modelInfo.IsSurface = false;
					return modelInfo;
				}
				// Average points per pass, e.g. 1000 / 30 = 33 with integer division.
				modelInfo.avgSequenceLength = modelInfo.totalPoints / minValue;

				firstCmd = true;

				foreach (var item in list)
				{
					if (cancellationToken.IsCancellationRequested) break;
					CmdTrajectory cmdTraj = item;
					if (item.interpType != InterpType.INTERP_TYPE_TRAVERSE)
					{
						switch (cmdTraj.curveBaseTypeID)
						{
							case CurveBaseTypeID.ITEM_LINEAR:
								{
									if (firstCmd)
									{
										CheckPointSecondIter(modelInfo, cmdTraj.Start);

										firstCmd = false;
									}

									CheckPointSecondIter(modelInfo, cmdTraj.End);
								}
								break;
							case CurveBaseTypeID.ITEM_CIRCLE:
							case CurveBaseTypeID.ITEM_SPLINE:
								if (firstCmd)
								{
									CheckPointSecondIter(modelInfo, cmdTraj.Point(0));
								}
								for (int i = 0; i < iterations; i++)
								{
									float dx = (float)i / iterations;
									float ddx = 1.0f / iterations;
									var vec = cmdTraj.Point(dx + ddx);
									CheckPointSecondIter(modelInfo, vec);
								}
								break;
						}
					}
				}
				modelInfo.d = modelInfo.d / modelInfo.cntTurns;

				return modelInfo;
			}

			/// <summary>
			/// Counts every point, plus how often X changes (the vertical count) and how often Y
			/// changes (the horizontal count) compared with the previous point.
			/// </summary>
			private static void CheckPointFirstIter(ModelSurfaceInfo modelInfo, Vector3 vec)
			{
				modelInfo.totalPoints++;
				if (vec.x != modelInfo.prevX)
					modelInfo.changedLinePointsVertical++;
				if (vec.y != modelInfo.prevY)
					modelInfo.changedLinePointsHorizontal++;
				modelInfo.prevX = vec.x;
				modelInfo.prevY = vec.y;
			}

			/// <summary>
			/// Points that keep the watched coordinate lengthen the current run. A change after a
			/// run longer than avgSequenceLength counts as a turn and adds the jump to d. A change
			/// after a shorter run is ignored and does not reset the run.
			/// </summary>
			private static void CheckPointSecondIter(ModelSurfaceInfo modelInfo, Vector3 vec)
			{
				if (modelInfo.orientation == VisualizationControl.StructuresSurface.Orientation.Vertical)
				{
					if (vec.x != modelInfo.prevX)
					{
						if (modelInfo.cntSequence > modelInfo.avgSequenceLength)
						{
							modelInfo.cntSequence = 0;
							modelInfo.cntTurns++;
							modelInfo.d += Math.Abs(vec.x - modelInfo.prevX);
						}
					}
					else
						modelInfo.cntSequence++;
				}
				if (modelInfo.orientation == VisualizationControl.StructuresSurface.Orientation.Horizontal)
				{
					if (vec.y != modelInfo.prevY)
					{
						if (modelInfo.cntSequence > modelInfo.avgSequenceLength)
						{
							modelInfo.cntSequence = 0;
							modelInfo.cntTurns++;
							modelInfo.d += Math.Abs(vec.y - modelInfo.prevY);
						}
					}
					else
						modelInfo.cntSequence++;
				}
				modelInfo.prevX = vec.x;
				modelInfo.prevY = vec.y;
			}
		}


		#region Внутренние перечислимые типы

		public enum Orientation
		{
			Horizontal, Vertical
		}

		#endregion

		public StructuresSurface()
		{
		}
	}
}
