using System;
using Visualization.Deserialization.Structures;

namespace VisualizationControl
{
	/// <summary>
	/// One bit per edge of the limits box: four edges along each axis, named by which min or max of
	/// the other two axes they lie on.
	/// </summary>
	[Flags]
	internal enum SoftLimitLines
	{
		None = 0,
		AlongXMinYMinZ = 1,
		AlongXMaxYMinZ = 2,
		AlongXMinYMaxZ = 4,
		AlongXMaxYMaxZ = 8,
		MinXAlongYMinZ = 16,
		MaxXAlongYMinZ = 32,
		MinXAlongYMaxZ = 64,
		MaxXAlongYMaxZ = 128,
		MinXMinYAlongZ = 256,
		MaxXMinYAlongZ = 512,
		MinXMaxYAlongZ = 1024,
		MaxXMaxYAlongZ = 2048
	}

	/// <summary>
	/// Box from Min to Max on each axis. SetCurrentLimits treats a box whose ranges are all under
	/// 0.0001 as no limits.
	/// </summary>
	internal struct SoftLimits
	{
		public float MinX;
		public float MaxX;
		public float MinY;
		public float MaxY;
		public float MinZ;
		public float MaxZ;

		/// <summary>
		/// True when the model's bounds over every move, traverses included, leave the box on any
		/// side; a point on the box is inside.
		/// </summary>
		public bool AreExceededBy(ModelInfo model)
		{
			return model.minX < MinX || model.maxX > MaxX
				|| model.minY < MinY || model.maxY > MaxY
				|| model.minZ < MinZ || model.maxZ > MaxZ;
		}
	}
}
