/*
 * Hosts a WinForms drawing surface inside a WPF user control and turns public calls and mouse
 * input into view state and flags on a RenderingManager. The manager is created once, in the
 * Loaded handler. Most setters return early while it is null, but LoadModel, SetCurrentItem, the
 * coordinate, limit, rotate and translate methods assume it exists, so they must run only after
 * Loaded. Camera changes go into the static Appearance.Transformations fields, followed by
 * screenInvalidated. Models are handed over through the manager's stream queue and needLoadModel
 * flag. Manager and deserializer events are re-raised as the control's own events.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using NLog;
using NLog.Filters;
using NLog.Targets;
using Visualization;
using Visualization.Deserialization;
using System.Diagnostics;
using Visualization.Deserialization.Structures;
using System.IO;

namespace VisualizationControl
{
	public partial class VisualizationUserControl : System.Windows.Controls.UserControl
	{
		#region visualizationOpenGlControl
		/// <summary>
		/// Read only once, when Loaded creates the manager; later changes are not passed on.
		/// </summary>
		public static readonly DependencyProperty ForcedRetainedModeProperty =
			DependencyProperty.Register("ForcedRetainedMode", typeof(bool), typeof(VisualizationUserControl),
				new FrameworkPropertyMetadata(false));

		public bool ForcedRetainedMode
		{
			get { return (bool)GetValue(ForcedRetainedModeProperty); }
			set { SetValue(ForcedRetainedModeProperty, value); }
		}

		RenderingManager renderingManager = null;

		/// <summary>
		/// Last mouse position in child-control pixels, set on mouse-down and updated on each move
		/// to give per-event deltas.
		/// </summary>
		private int previousMouseX, previousMouseY;

		public enum VisualizationQuality
		{
			Low,
			Medium,
			High
		}

		/// <summary>
		/// Guards isRenderingInitialized together with raising RenderingInitialized, so a
		/// subscriber is either attached before the event fires or called directly, and is never
		/// missed.
		/// </summary>
		private object _lock_Initialized = new object();
		/// <summary>
		/// Lets only one LoadModel caller at a time wait on and fill the stream queue.
		/// </summary>
		private object _lock_LoadModel = new object();
		private bool isRenderingInitialized = false;
		#endregion
		public VisualizationUserControl()
		{
			InitializeComponent();

			this.Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
		}
		private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
		{
			if (renderingManager == null)
				return;

			// Sets needDispose, then waits up to 3000 ms for the rendering thread to end; on
			// timeout it logs and aborts the thread.
			renderingManager.needDispose = true;

			int timeout = 3000;

			if (!renderingManager.renderingThread.Join(timeout))
			{
				LogManager.GetCurrentClassLogger().Debug("Rendering thread was not finished");
				renderingManager.renderingThread.Abort();
			}
		}

		public event RenderingInitializedEventHandler RenderingInitialized;
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// WPF can raise Loaded more than once; this check keeps a single manager and a single
			// set of subscriptions.
			if (renderingManager != null)
				return;

			Deserializer.DataLoaded += stream_DataLoaded;

			renderingManager = new RenderingManager();
			// Passes the hosted child, its window handle and its current pixel size.
			renderingManager.InitializeRendering(wfh.Child, this, wfh.Child.Handle,
				wfh.Child.Width, wfh.Child.Height, ForcedRetainedMode);

			renderingManager.CellSizeChanged += renderingManager_CellSizeChanged;
			renderingManager.OutofMemoryRaised += renderingManager_OutofMemoryRaised;
			renderingManager.CompatibilityModeChanged += RenderingManager_CompatibilityModeChanged;

			// The flag is set and the event raised inside the lock; see
			// SubscribeRenderingInitialized.
			lock (_lock_Initialized)
			{
				isRenderingInitialized = true;
				RenderingInitialized?.Invoke();
			}
		}

		/// <summary>
		/// Runs handler once. If initialization already happened, it is called here on the caller's
		/// thread, outside the lock. Otherwise it is attached and runs when Loaded raises
		/// RenderingInitialized.
		/// </summary>
		public void SubscribeRenderingInitialized(RenderingInitializedEventHandler handler)
		{
			bool is_initialized;
			lock (_lock_Initialized)
			{
				is_initialized = isRenderingInitialized;
				if (!is_initialized)
					RenderingInitialized += handler;
			}

			if (is_initialized)
				handler();
		}
		public bool IsRenderingInitialized()
		{
			return isRenderingInitialized;
		}

		private event RenderingCompatibilityModeChangedEventHandler RenderingCompatibilityModeChanged;
		private void RenderingManager_CompatibilityModeChanged()
		{
			RenderingCompatibilityModeChanged?.Invoke();
		}

		/// <summary>
		/// Attaches handler and calls it at once, so the subscriber sees the current mode
		/// immediately and again on each later change.
		/// </summary>
		public void SubscribeCompatibilityModeChanged(RenderingCompatibilityModeChangedEventHandler handler)
		{
			RenderingCompatibilityModeChanged += handler;
			handler();
		}
		public bool IsCompatibilityMode()
		{
			if (renderingManager == null)
				return false;

			return renderingManager.isCompatibilityMode;
		}

		/// <summary>
		/// Copies the child's new pixel size into the manager and sets needResize; does nothing
		/// before Loaded.
		/// </summary>
		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (renderingManager == null)
				return;

			var oldW = renderingManager.width;
			var oldH = renderingManager.height;
			renderingManager.width = wfh.Child.Width;
			renderingManager.height = wfh.Child.Height;
			LogManager.GetCurrentClassLogger().Info("OnResize fired. Old size W=" + oldW + ", H=" + oldH +
				". New size W=" + wfh.Child.Width + ", H=" + wfh.Child.Height);

			renderingManager.needResize = true;
		}

		#region Model Load
		/// <summary>
		/// Blocks the caller, polling every 50 ms, until the manager's stream queue reports empty.
		/// It then raises the cancel flag, resets the camera without leaving follow-path, enqueues
		/// the new stream and sets needLoadModel.
		/// </summary>
		public void LoadModel(Stream stream)
		{
			lock (_lock_LoadModel)
			{
				while (!renderingManager.modelStreams.IsEmpty)
				{
					LogManager.GetCurrentClassLogger().Info("Waiting for loading started.");
					System.Threading.Thread.Sleep(50);
				}

				renderingManager.IsLoadingCanceled = true;
				renderingManager.screenInvalidated = true;
				reset_position();
				renderingManager.modelStreams.Enqueue(stream);
				renderingManager.needLoadModel = true;
			}
		}

		public event RenderingDataLoadedEventHandler RenderingDataLoaded;
		private void stream_DataLoaded(Stream stream)
		{
			RenderingDataLoaded?.Invoke(stream);
		}
		public event RenderingCellSizeChangedEventHandler RenderingCellSizeChanged;
		private void renderingManager_CellSizeChanged(int cellSize)
		{
			RenderingCellSizeChanged?.Invoke(cellSize);
		}
		public event RenderingOutofMemoryRaisedEventHandler RenderingOutofMemoryRaised;
		private void renderingManager_OutofMemoryRaised()
		{
			RenderingOutofMemoryRaised?.Invoke();
		}

		/// <summary>
		/// Only raises the cancel flag; a stream already enqueued stays in the queue.
		/// </summary>
		public void CancelLoadModel()
		{
			if (renderingManager == null)
				return;

			renderingManager.IsLoadingCanceled = true;
			renderingManager.screenInvalidated = true;
		}
		#endregion

		#region Current visualization item
		/// <summary>
		/// Stores the block id and marks a current item as present.
		/// </summary>
		public void SetCurrentItem(UInt32 block_id)
		{
			renderingManager.Block_ID = block_id;
			renderingManager.currentItemExists = true;
			renderingManager.screenInvalidated = true;
		}
		#endregion

        #region Current coordinates
        /// <summary>
        /// The coordinates are assigned under the manager's coordinate lock; the existence and
        /// invalidation flags are set after the lock is released.
        /// </summary>
        public void SetCurrentCoordinates(float X, float Y, float Z)
		{
			Vector3 _coordinates = new Vector3();
			_coordinates.x = X;
			_coordinates.y = Y;
			_coordinates.z = Z;

			lock(renderingManager._lock_CurrentCoordinates)
				renderingManager.CurrentCoordinates = _coordinates;
			renderingManager.currentCoordinatesExist = true;
			renderingManager.screenInvalidated = true;
		}
        #endregion

        /// <summary>
        /// Stores the box under the limits lock. needGenerateConeList is set only when limits go
        /// from absent to present. A box whose three extents are all below 0.0001 counts as absent:
        /// six zeros store the box but leave currentLimitsExist false, while one non-degenerate
        /// axis keeps limits on.
        /// </summary>
        public void SetCurrentLimits(float MinX, float MaxX, float MinY, float MaxY, float MinZ, float MaxZ)
		{
			SoftLimits lm = new SoftLimits();
			lm.MinX = MinX;
			lm.MaxX = MaxX;
			lm.MinY = MinY;
			lm.MaxY = MaxY;
			lm.MinZ = MinZ;
			lm.MaxZ = MaxZ;

			lock(renderingManager._lock_CurrentLimits)
				renderingManager.CurrentLimits = lm;
			if (!renderingManager.currentLimitsExist)
				renderingManager.needGenerateConeList = true;
			renderingManager.currentLimitsExist = true;
			float eps = 0.0001f;
			if (Math.Abs(MaxX - MinX) < eps && Math.Abs(MaxY - MinY) < eps && Math.Abs(MaxZ - MinZ) < eps)
				renderingManager.currentLimitsExist = false;
			renderingManager.screenInvalidated = true;
		}
        /// <summary>
        /// Clears limits and sets needGenerateConeList but, unlike SetCurrentLimits, does not set
        /// screenInvalidated.
        /// </summary>
        public void SetLimitsDisabled()
        {
            renderingManager.currentLimitsExist = false;
            renderingManager.needGenerateConeList = true;
        }

		/// <summary>
		/// Adds delta degrees to the shared angle; unlike translation, rotation leaves follow-path
		/// as it is.
		/// </summary>
		public void RotateX(float delta)
		{
			Appearance.Transformations.RotationX += delta;
			renderingManager.screenInvalidated = true;
		}
		public void RotateY(float delta)
		{
			Appearance.Transformations.RotationY += delta;
			renderingManager.screenInvalidated = true;
		}
		public void RotateZ(float delta)
		{
			Appearance.Transformations.RotationZ += delta;
			renderingManager.screenInvalidated = true;
		}

		public void TranslateX(float delta)
		{
			DisableFollowPath();

			// 2·tan(zoom_fov/2)·standardDist is the view height at standardDist, scaled by
			// 1/modelScaling, so delta is a fraction of that height: 0.25 moves a quarter of it.
			// DisableFollowPath runs first and may zero the translation before this is added.
			float trans = (float)(delta / RenderingManager.RenderParameters.modelScaling * RenderingManager.standardDist * Math.Tan(RenderingManager.DegreeToRad(RenderingManager.zoom_fov / 2f)) * 2.0);
			Appearance.Transformations.TranslationX += trans;

			renderingManager.screenInvalidated = true;
		}
		public void TranslateY(float delta)
		{
			DisableFollowPath();

			float trans = (float)(delta / RenderingManager.RenderParameters.modelScaling * RenderingManager.standardDist * Math.Tan(RenderingManager.DegreeToRad(RenderingManager.zoom_fov / 2f)) * 2.0);
			Appearance.Transformations.TranslationY += trans;

			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Adds a world-unit delta directly, without leaving follow-path.
		/// </summary>
		private void TranslateWorldX(float delta)
		{
			Appearance.Transformations.TranslationX += delta;
			renderingManager.screenInvalidated = true;
		}
		private void TranslateWorldY(float delta)
		{
			Appearance.Transformations.TranslationY += delta;
			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Works on log2 of the scale, with 0.5 per delta unit, and maps results below 1 linearly
		/// near 1. From 2, delta 1 gives 2^1.5 ≈ 2.83. From 2, delta −4 gives 2^−1 = 0.5, mapped to
		/// 1/(2−0.5) ≈ 0.67. From 1, delta 1 gives 2^−0.5 ≈ 0.707, mapped to 2−0.707 ≈ 1.29. From
		/// 1, delta −1 gives 1/2^0.5 ≈ 0.707. The Scale setter drops any result below 0.1.
		/// </summary>
		public void Zoom(float delta)
		{
			double zoomFactor = 0.5;
			double t = Appearance.Transformations.Scale;
			double only_for_mod = 1.0;

			if (t > 1)
			{
				only_for_mod = t;
				double s = Math.Log(only_for_mod, 2);
				s += delta * zoomFactor;
				only_for_mod = Math.Pow(2, s);
				if (only_for_mod < 1)
					only_for_mod = 1 / (2 - only_for_mod);
				t = only_for_mod;
			}
			else
			{
				only_for_mod = 1 / t;
				double s = Math.Log(only_for_mod, 2);
				s -= delta * zoomFactor;
				only_for_mod = Math.Pow(2, s);
				if (only_for_mod < 1)
					only_for_mod = 2 - only_for_mod;
				else
					only_for_mod = 1 / only_for_mod;
				t = only_for_mod;
			}
			Appearance.Transformations.Scale = t;
			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Leaves follow-path, then restores identity rotation, zero translation and scale 1.
		/// </summary>
		public void ResetPosition()
		{
			DisableFollowPath();
			reset_position();
		}
		/// <summary>
		/// Installs a new identity array for Prev_RotationMatrix. LoadModel calls this directly, so
		/// loading a model leaves follow-path as it is.
		/// </summary>
		private void reset_position()
		{
			Appearance.Transformations.RotationX = 0;
			Appearance.Transformations.RotationY = 0;
			Appearance.Transformations.RotationZ = 0;
			Appearance.Transformations.Prev_RotationX = 0;
			Appearance.Transformations.Prev_RotationY = 0;
			Appearance.Transformations.Prev_RotationZ = 0;
			Appearance.Transformations.Prev_RotationMatrix = new double[] {
				1, 0, 0, 0,
				0, 1, 0, 0,
				0, 0, 1, 0,
				0, 0, 0, 1
};

			Appearance.Transformations.TranslationX = 0;
			Appearance.Transformations.TranslationY = 0;
			Appearance.Transformations.TranslationZ = 0;

			Appearance.Transformations.Scale = 1.0;
			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Sets a −90 degree Y rotation; the matrix entries are the cosines and sines of 90 degrees
		/// laid out for a Y-axis rotation.
		/// </summary>
		public void ResetPositionRight()
		{
			DisableFollowPath();

			Appearance.Transformations.RotationX = 0;
			Appearance.Transformations.RotationY = -90;
			Appearance.Transformations.RotationZ = 0;
			Appearance.Transformations.Prev_RotationX = 0;
			Appearance.Transformations.Prev_RotationY = -90;
			Appearance.Transformations.Prev_RotationZ = 0;

			Appearance.Transformations.Prev_RotationMatrix = new double[] {
				 0, 0, 1, 0,
				 0, 1, 0, 0,
				-1, 0, 0, 0,
				 0, 0, 0, 1
};

			Appearance.Transformations.TranslationX = 0;
			Appearance.Transformations.TranslationY = 0;
			Appearance.Transformations.TranslationZ = 0;

			Appearance.Transformations.Scale = 1.0;

			renderingManager.screenInvalidated = true;
		}

		public void ResetPositionForward()
		{
			DisableFollowPath();

			Appearance.Transformations.RotationX = -90;
			Appearance.Transformations.RotationY = 0;
			Appearance.Transformations.RotationZ = 0;
			Appearance.Transformations.Prev_RotationX = -90;
			Appearance.Transformations.Prev_RotationY = 0;
			Appearance.Transformations.Prev_RotationZ = 0;

			Appearance.Transformations.Prev_RotationMatrix = new double[] {
				 1, 0, 0, 0,
				 0, 0, -1, 0,
				 0, 1, 0, 0,
				 0, 0, 0, 1
};

			Appearance.Transformations.TranslationX = 0;
			Appearance.Transformations.TranslationY = 0;
			Appearance.Transformations.TranslationZ = 0;

			Appearance.Transformations.Scale = 1.0;

			renderingManager.screenInvalidated = true;
		}

		public void ResetPositionPerspective()
		{
			DisableFollowPath();

			Appearance.Transformations.RotationX = -50;
			Appearance.Transformations.RotationY = 40;
			Appearance.Transformations.RotationZ = 0;
			Appearance.Transformations.Prev_RotationX = -50;
			Appearance.Transformations.Prev_RotationY = 40;
			Appearance.Transformations.Prev_RotationZ = 0;

			// Entries are products of cosines and sines of 50 and 40 degrees at float precision,
			// such as cos 40° ≈ 0.766 and sin 40° ≈ 0.643; −2.6E−08 is rounding near zero.
			Appearance.Transformations.Prev_RotationMatrix = new double[] {
				0.766044557094574, -2.60770320892334E-08, -0.642787754535675, 0,
				-0.49240389466285706, 0.6427878141403198, -0.5868244171142578, 0,
				0.4131760597229004, 0.7660444974899292, 0.49240416288375854, 0,
				0, 0, 0, 1
};

			Appearance.Transformations.TranslationX = 0;
			Appearance.Transformations.TranslationY = 0;
			Appearance.Transformations.TranslationZ = 0;

			Appearance.Transformations.Scale = 1.0;

			renderingManager.screenInvalidated = true;
		}

		public void ApplyTheme(ThemesManager.Theme theme)
		{
			if (renderingManager == null)
				return;

			renderingManager.theme = theme;

			renderingManager.needApplyTheme = true;
			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Reads a static count, so it works even before the manager exists.
		/// </summary>
		public int CountItemsLoaded()
		{
			return LoadedModel.itemsLoaded;
		}

		public int GetCellSize()
		{
			if (renderingManager == null)
				return 0;

			return renderingManager.NetCellSize;
		}

		/// <summary>
		/// This and the display setters below store one option on the manager and set
		/// screenInvalidated; each does nothing before Loaded.
		/// </summary>
		public void SetShowNet(bool showNet)
		{
			if (renderingManager == null)
				return;

			renderingManager.showNet = showNet;
			renderingManager.screenInvalidated = true;
		}

		public void SetSurfaceMode(SurfaceMode surfaceMode)
		{
			if (renderingManager == null)
				return;

			renderingManager.surfaceMode = surfaceMode;
			renderingManager.screenInvalidated = true;
		}
        public void SetPlasmaMode(bool isPlasmaMode)
        {
            if (renderingManager == null)
                return;

            renderingManager.isPlasmaMode = isPlasmaMode;
            renderingManager.screenInvalidated = true;
        }
        public void SetShowCrosshair(bool showCrosshair)
		{
			if (renderingManager == null)
				return;

			renderingManager.showCrosshair = showCrosshair;
			renderingManager.screenInvalidated = true;
		}

		public void SetShowDimensions(bool showDimensions)
		{
			if (renderingManager == null)
				return;

			renderingManager.showDimensions = showDimensions;
			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Turning on only sets the flag and raises no event. Turning off goes through
		/// DisableFollowPath, which resets the camera and notifies only if the flag was on.
		/// </summary>
		public void SetFollowPath(bool followPath)
		{
			if (renderingManager == null)
				return;

			if (followPath)
			{
				renderingManager.followPath = true;
			}
			else
			{
				DisableFollowPath();
			}

			renderingManager.screenInvalidated = true;
		}

		public event RenderingMouseDownEventHandler RenderingMouseDown;
		private void OptimizedControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Sets the baseline so the first move yields a delta from the press point.
			previousMouseX = e.X;
			previousMouseY = e.Y;

			RenderingMouseDown?.Invoke(e);
		}

		private void OptimizedControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Pixel deltas since the previous event; the previous position is updated even when no
			// button is held.
			int deltaX = e.X - previousMouseX;
			int deltaY = e.Y - previousMouseY;

			previousMouseX = e.X;
			previousMouseY = e.Y;

			// HasFlag(Left|Right) is true only with both buttons held, so it must be tested before
			// the single-button branches, which would also match. The Z rotation is 0.5 degrees
			// per pixel of drag length, so a 3,4 drag turns 2.5 degrees. The sign comes from the
			// cross product of the drag with the vector from the previous position to the centre.
			if (e.Button.HasFlag(MouseButtons.Left | MouseButtons.Right))
			{
				float speed = 0.5f;
				int _x = wfh.Child.Width / 2;
				int _y = wfh.Child.Height / 2;
				int sideOfMouse = -Math.Sign(
					CrossProduct(deltaX, deltaY, _x - (e.X - deltaX), _y - (e.Y - deltaY))
					);
				RotateZ((float)(sideOfMouse * speed * Math.Sqrt((deltaX * deltaX + deltaY * deltaY))));
			}
			else if (e.Button.HasFlag(MouseButtons.Left))
			{
				DisableFollowPath();

				float speed = 1;
				// The horizontal drag fraction times the visible width, which is view height times
				// Width/Height; dragging half the width pans half the view. transY uses the height
				// alone and is negated below because screen Y grows downward.
				float transX = (float)(speed * deltaX / wfh.Child.Width / RenderingManager.RenderParameters.modelScaling * RenderingManager.standardDist * Math.Tan(RenderingManager.DegreeToRad(RenderingManager.zoom_fov / 2f)) * 2.0 * wfh.Child.Width / wfh.Child.Height);
				float transY = (float)(speed * deltaY / wfh.Child.Height / RenderingManager.RenderParameters.modelScaling * RenderingManager.standardDist * Math.Tan(RenderingManager.DegreeToRad(RenderingManager.zoom_fov / 2f)) * 2.0);
				TranslateWorldX(transX);
				TranslateWorldY(-transY);
			}
			else if (e.Button.HasFlag(MouseButtons.Right))
			{
				// Right drag turns half a degree per pixel, horizontal motion about Y and vertical
				// motion about X.
				float speed = 0.5f;
				RotateY(speed * deltaX);
				RotateX(speed * deltaY);
			}
		}
		/// <summary>
		/// Z component of the 2D cross product; its sign tells which side of the first vector the
		/// second lies on.
		/// </summary>
		private int CrossProduct(int ax, int ay, int bx, int by)
		{
			return ax * by - ay * bx;
		}

		private void OptimizedControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void OptimizedControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// One 120-unit wheel step passes 0.6 to Zoom. The view then pans by the change in
			// visible height per pixel between the old and new zoom angle, times the cursor's
			// pixel offset from the centre.
			int delta = e.Delta;
			float speed = 0.005f;
			float prev_zoom = RenderingManager.ScaleToZoom();
			Zoom(speed * delta);
			float zoom = RenderingManager.ScaleToZoom();

			System.Drawing.Point location = wfh.Child.PointToScreen(new System.Drawing.Point(0, 0));
			int X, Y;
			// Without focus, e.X/e.Y are converted by subtracting the child's screen origin; with
			// focus they are used as they are.
			if (!wfh.Child.Focused)
			{
				X = e.X - location.X;
				Y = e.Y - location.Y;
			}
			else
			{
				X = e.X;
				Y = e.Y;
			}
			int x = wfh.Child.Width / 2 - X;
			int y = -(wfh.Child.Height / 2 - Y);

			float moveAmount = (float)(-(RenderingManager.standardDist / RenderingManager.RenderParameters.modelScaling * Math.Tan(RenderingManager.DegreeToRad(zoom / 2)) * 2.0
				- RenderingManager.standardDist / RenderingManager.RenderParameters.modelScaling * Math.Tan(RenderingManager.DegreeToRad(prev_zoom / 2)) * 2.0) / wfh.Child.Height);
			TranslateWorldX(x * moveAmount);
			TranslateWorldY(y * moveAmount);
		}

		private void OptimizedControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (renderingManager == null)
				return;

			renderingManager.screenInvalidated = true;
		}
		private void OptimizedControl_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (renderingManager == null)
				return;

			// A double-click reports the manager's last selected item if there is one; otherwise
			// it resets the camera.
			RenderingManager.SelectionResult selectedItem = renderingManager.lastSelectedItem;
			if (selectedItem.ItemSelected)
			{
				RenderingItemSelected?.Invoke((uint)selectedItem.ItemId);
			}
			else
			{
				ResetPosition();
			}
		}

		private void OptimizedControl_MouseLeave(object sender, EventArgs e)
		{
			// Hands focus from the WinForms child back to the WPF host when the pointer leaves.
			if (wfh.Child.Focused)
			{
				wfh.Focus();
			}
		}

		public event RenderingFollowPathChangedEventHandler RenderingFollowPathChanged;

		/// <summary>
		/// Acts only on a true-to-false change, so repeated calls neither reset the camera again
		/// nor raise the event twice.
		/// </summary>
		private void DisableFollowPath()
		{
			if (renderingManager.followPath)
			{
				renderingManager.followPath = false;
				reset_position();

				RenderingFollowPathChanged?.Invoke(false);
			}
		}

		public void SetVisualizationQuality(VisualizationQuality quality)
		{
			if (renderingManager == null)
				return;

			// Low, Medium and High map to 1, 5 and 10; any other value leaves the multiplier
			// unchanged, and no redraw flag is set.
			switch (quality)
			{
				case VisualizationQuality.Low:
					renderingManager.qualityMultiplier = 1;
					break;
				case VisualizationQuality.Medium:
					renderingManager.qualityMultiplier = 5;
					break;
				case VisualizationQuality.High:
					renderingManager.qualityMultiplier = 10;
					break;
			}
		}

		public void SetShowStarPoint(bool showStarPoint)
		{
			if (renderingManager == null)
				return;

			renderingManager.showStarPoint = showStarPoint;
			renderingManager.screenInvalidated = true;
		}

		public void SetGCodeExecuting(bool isGCodeExecuting)
		{
			if (renderingManager == null)
				return;

			renderingManager.isGCodeExecuting = isGCodeExecuting;
			renderingManager.screenInvalidated = true;
		}

		/// <summary>
		/// Returns false before Loaded; otherwise it returns the manager's current flag.
		/// </summary>
		public bool AreSoftLimitsExceeded()
		{
			if (renderingManager == null)
				return false;

			return renderingManager.softLimitsExceeded;
		}

		public event RenderingItemSelectedEventHandler RenderingItemSelected;
		public void SetItemSelectionEnabled(bool itemSelectionEnabled)
		{
			if (renderingManager == null)
				return;

			// Replaces the last selection with a new SelectionResult before switching mode, so a
			// double-click after this sees that new value instead of the earlier pick.
			renderingManager.lastSelectedItem = new RenderingManager.SelectionResult();
			renderingManager.selectionMode = itemSelectionEnabled;
			renderingManager.screenInvalidated = true;
		}
	}
}
