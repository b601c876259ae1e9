/*
 * Pushes a colour theme to the visualisation. The background is set on both the WinForms render
 * control and the WPF user control, and the other colours are written as normalized floats into
 * the shared Appearance.VisualizationColors arrays. ApplyTheme queues the background change on the
 * user control's dispatcher and returns without waiting for it. As a result, the float arrays are
 * updated first and the visible background changes later, when the UI thread runs the queued call.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Visualization.Deserialization.Structures;

namespace VisualizationControl
{
	public static class ThemesManager
	{
		internal static void ApplyTheme(Theme theme, OptimizedControl optimizedControl, VisualizationUserControl userControl)
		{
			userControl.Dispatcher.BeginInvoke(new Action(() => SetBackgroundColor(optimizedControl, userControl, theme.BackgroundColor.R, theme.BackgroundColor.G, theme.BackgroundColor.B)));


			// Each channel is scaled from a byte to the range 0..1, e.g. R = 128 gives 128 / 255 ≈
			// 0.502; each entry gets a new array rather than being edited in place.
			Appearance.VisualizationColors.Background = new float[3] { theme.BackgroundColor.R / 255.0f, theme.BackgroundColor.G / 255.0f, theme.BackgroundColor.B / 255.0f };
			Appearance.VisualizationColors.StandardItem = new float[3] { theme.StandardItemColor.R / 255.0f, theme.StandardItemColor.G / 255.0f, theme.StandardItemColor.B / 255.0f };
			Appearance.VisualizationColors.TraverseItem = new float[3] { theme.TraverseItemColor.R / 255.0f, theme.TraverseItemColor.G / 255.0f, theme.TraverseItemColor.B / 255.0f };
			// Passed items reuse the cone colour, because the theme has no separate field for
			// them.
			Appearance.VisualizationColors.StandardPassedItem = new float[3] { theme.ConeColor.R / 255.0f, theme.ConeColor.G / 255.0f, theme.ConeColor.B / 255.0f };
			// The cone is the only four-element entry: the cone colour with a fixed alpha of 0.5.
			Appearance.VisualizationColors.Cone = new float[4] { theme.ConeColor.R / 255.0f, theme.ConeColor.G / 255.0f, theme.ConeColor.B / 255.0f, 0.5f };
			Appearance.VisualizationColors.SoftLimits = new float[3] { theme.SoftLimitsColor.R / 255.0f, theme.SoftLimitsColor.G / 255.0f, theme.SoftLimitsColor.B / 255.0f };
			Appearance.VisualizationColors.StarPoint = new float[3] { theme.StarPointColor.R / 255.0f, theme.StarPointColor.G / 255.0f, theme.StarPointColor.B / 255.0f };
		}

		/// <summary>
		/// Puts the same RGB on the WinForms control and, as a brush, on the WPF control; WPF
		/// objects must be touched on their UI thread, which is why this runs through the
		/// dispatcher.
		/// </summary>
		private static void SetBackgroundColor(OptimizedControl optimizedControl, VisualizationUserControl userControl, byte r, byte g, byte b)
		{
			optimizedControl.BackColor = System.Drawing.Color.FromArgb(r, g, b);
			userControl.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
		}

		public class Theme
		{
			public System.Windows.Media.Color BackgroundColor;
			public System.Windows.Media.Color StandardItemColor;
			public System.Windows.Media.Color TraverseItemColor;
			public System.Windows.Media.Color ConeColor;
			public System.Windows.Media.Color SoftLimitsColor;
			public System.Windows.Media.Color StarPointColor;
			public Theme(System.Windows.Media.Color BackgroundColor, System.Windows.Media.Color StandardItemColor,
				System.Windows.Media.Color TraverseItemColor, System.Windows.Media.Color ConeColor,
				System.Windows.Media.Color SoftLimitsColor, System.Windows.Media.Color StarPointColor)
			{
				this.BackgroundColor = BackgroundColor;
				this.StandardItemColor = StandardItemColor;
				this.TraverseItemColor = TraverseItemColor;
				this.ConeColor = ConeColor;
				this.SoftLimitsColor = SoftLimitsColor;
				this.StarPointColor = StarPointColor;
			}
		}
	}
}
