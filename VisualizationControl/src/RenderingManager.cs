// Stand-in for the OpenGL renderer of the 3-D view; drawing is not rebuilt. It runs the rendering
// thread, loads the queued model streams, applies themes and keeps the soft-limit state, and draws
// nothing.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NLog;
using Visualization.Deserialization;
using Visualization.Deserialization.Structures;

namespace VisualizationControl
{
    /// <summary>
    /// The view's settings are fields that the UI thread writes and the rendering thread reads on
    /// its next pass.
    /// </summary>
    internal class RenderingManager
    {
        public struct SelectionResult
        {
            public bool ItemSelected;
            public int ItemId;
        }

        public static class RenderParameters
        {
            /// <summary>
            /// View units per model unit; the stand-in leaves the model unscaled.
            /// </summary>
            public static double modelScaling = 1.0;
        }

        /// <summary>
        /// Distance from the camera to the model, in view units.
        /// </summary>
        public const float standardDist = 10f;

        /// <summary>
        /// Vertical field of view at Scale 1, in degrees.
        /// </summary>
        public const float zoom_fov = 45f;

        private const int PassInterval = 20;

        public volatile bool needDispose = false;
        public Thread renderingThread;
        public volatile bool isCompatibilityMode = false;
        public int width;
        public int height;
        public volatile bool needResize = false;
        public ConcurrentQueue<Stream> modelStreams = new ConcurrentQueue<Stream>();
        public volatile bool IsLoadingCanceled = false;
        public volatile bool screenInvalidated = false;
        public volatile bool needLoadModel = false;

        public uint Block_ID;
        public bool currentItemExists = false;
        public object _lock_CurrentCoordinates = new object();
        public Vector3 CurrentCoordinates;
        public bool currentCoordinatesExist = false;
        public object _lock_CurrentLimits = new object();
        public SoftLimits CurrentLimits;
        public volatile bool currentLimitsExist = false;
        public bool needGenerateConeList = false;

        public ThemesManager.Theme theme;
        public volatile bool needApplyTheme = false;
        public int NetCellSize = 0;
        public bool showNet = false;
        public SurfaceMode surfaceMode = SurfaceMode.Auto;
        public bool isPlasmaMode = false;
        public bool showCrosshair = false;
        public bool showDimensions = false;
        public volatile bool followPath = false;
        public int qualityMultiplier = 1;
        public bool showStarPoint = false;
        public bool isGCodeExecuting = false;
        public volatile bool softLimitsExceeded = false;
        public SelectionResult lastSelectedItem;
        public bool selectionMode = false;

        public event RenderingCellSizeChangedEventHandler CellSizeChanged;
        public event RenderingOutofMemoryRaisedEventHandler OutofMemoryRaised;
        public event RenderingCompatibilityModeChangedEventHandler CompatibilityModeChanged;

        private Control control;
        private VisualizationUserControl userControl;

        public static double DegreeToRad(double degree)
        {
            return degree * Math.PI / 180.0;
        }

        /// <summary>
        /// The field of view, in degrees, that shows the scene at Appearance.Transformations.Scale:
        /// the visible height shrinks as 1 / Scale.
        /// </summary>
        public static float ScaleToZoom()
        {
            return (float)(2.0 * Math.Atan(Math.Tan(DegreeToRad(zoom_fov / 2f)) / Appearance.Transformations.Scale) * 180.0 / Math.PI);
        }

        /// <summary>
        /// Starts the rendering thread. With no GL context to probe, the renderer is in
        /// compatibility (retained) mode exactly when it is forced.
        /// </summary>
        public void InitializeRendering(Control control, VisualizationUserControl userControl, IntPtr handle, int width, int height, bool forcedRetained)
        {
            this.control = control;
            this.userControl = userControl;
            this.width = width;
            this.height = height;
            isCompatibilityMode = forcedRetained;

            renderingThread = new Thread(RenderingLoop);
            renderingThread.IsBackground = true;
            renderingThread.Name = "Rendering";
            renderingThread.Start();
        }

        private void RenderingLoop()
        {
            while (!needDispose)
            {
                if (needLoadModel)
                {
                    needLoadModel = false;
                    Stream stream;
                    if (modelStreams.TryDequeue(out stream))
                        LoadModel(stream);
                }

                if (needApplyTheme)
                {
                    needApplyTheme = false;
                    ThemesManager.ApplyTheme(theme, (OptimizedControl)control, userControl);
                }

                SoftLimits limits;
                lock (_lock_CurrentLimits)
                    limits = CurrentLimits;
                softLimitsExceeded = currentLimitsExist && LoadedModel.itemsLoaded > 0 && limits.AreExceededBy(LoadedModel.data.modelInfoFromServer);

                // A GL renderer would set its viewport, rebuild the cone list and draw a frame here.
                needResize = false;
                needGenerateConeList = false;
                screenInvalidated = false;

                Thread.Sleep(PassInterval);
            }
        }

        private void LoadModel(Stream stream)
        {
            IsLoadingCanceled = false;
            try
            {
                bool loaded = Deserializer.Load(stream, () => IsLoadingCanceled || needDispose);
                LogManager.GetCurrentClassLogger().Info((loaded ? "Model loaded, items: " : "Model loading canceled, items: ") + LoadedModel.itemsLoaded);
            }
            catch (OutOfMemoryException)
            {
                LoadedModel.data = new VisualizationData();
                OutofMemoryRaised?.Invoke();
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, "Model loading failed");
            }
            screenInvalidated = true;
        }
    }
}
