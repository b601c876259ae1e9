/*
 * Holds process-wide drawing state as static members: a palette of colours and the current view
 * transformation. Colours are RGB components from 0 to 1, except Cone, which has a fourth
 * component. Transformations holds rotation angles in degrees, their previous values with a
 * matching 4x4 matrix, translation offsets and a scale with a lower bound. The user control's
 * mouse handlers, zoom and reset methods write these fields.
 */
namespace VisualizationControl
{
	public static class Appearance
	{
		public struct VisualizationColors
		{
			public static float[] Background = new float[] { 0.0f, 0.0f, 0.0f };
			public static float[] StandardItem = new float[] { 1.0f, 0.0f, 0.0f };
			public static float[] StandardPassedItem = new float[] { 0.0f, 1.0f, 0.0f };
			public static float[] TraverseItem = new float[] { 0.0f, 0.0f, 1.0f };
			public static float[] CurrentItem = new float[] { 1.0f, 1.0f, 1.0f };
			public static float[] Cone = new float[] { 0.0f, 1.0f, 0.0f, 0.5f };
			/// <summary>
			/// For these readonly fields only the array reference is fixed; the components can
			/// still be written.
			/// </summary>
			public static readonly float[] AxeX = new float[] { 1.0f, 0.0f, 0.0f };
			public static readonly float[] AxeY = new float[] { 0.0f, 1.0f, 0.0f };
			public static readonly float[] AxeZ = new float[] { 0.0f, 0.0f, 1.0f };

			public static float[] SoftLimits = new float[] { 1.0f, 1.0f, 0.0f };
			public static readonly float[] SoftLimitsExceeded = new float[] { 1.0f, 0.0f, 0.0f };

			public static readonly float[] Bounds = new float[] { 1.0f, 0.0f, 0.0f };

			public static readonly float[] NetLines = new float[] {0.5f, 0.5f, 0.5f};
			public static readonly float[] NetBackground = new float[] { 1f, 1f, 1f };
			public static float[] StarPoint = new float[] { 1f, 1f, 0f };
			public static float[] HighlightedItem = new float[] { 1.0f, 1.0f, 1.0f };
		}

		public static class Transformations
		{
			/// <summary>
			/// Volatile, so each thread reads the latest value of these angles, offsets and scale.
			/// </summary>
			public static volatile float RotationX = 0.0f;
			public static volatile float RotationY = 0.0f;
			public static volatile float RotationZ = 0.0f;
			public static volatile float Prev_RotationX = 0.0f;
			public static volatile float Prev_RotationY = 0.0f;
			public static volatile float Prev_RotationZ = 0.0f;

			/// <summary>
			/// Sixteen values for a 4x4 matrix, starting as identity. The reset methods replace the
			/// whole array instead of editing it in place.
			/// </summary>
			public static double[] Prev_RotationMatrix = new double[] {
			1, 0, 0, 0,
			0, 1, 0, 0,
			0, 0, 1, 0,
			0, 0, 0, 1
			};

			public static volatile float TranslationX = 0.0f;
			public static volatile float TranslationY = 0.0f;
			public static volatile float TranslationZ = 0.0f;

			private static double scale = 1.0;
			public static double Scale
			{
				get { return scale; }
				// Values below 0.1 are ignored, so setting 0.05 keeps the previous scale. The
				// comparison widens 0.1f to double.
				set
				{
					if (value >= 0.1f)
						scale = value;
				}
			}
		}
	}
}
