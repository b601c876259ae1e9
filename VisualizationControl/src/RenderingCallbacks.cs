/*
 * Declares the surface-mode option and the delegate signatures behind the visualization control's
 * public notifications. These carry a cell size, a loaded stream, a follow-path flag, a selected
 * block id, a WinForms mouse event, or nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VisualizationControl
{
	public enum SurfaceMode { Auto, ForceDisabled }

	public delegate void RenderingCellSizeChangedEventHandler(int cellSize);
	public delegate void RenderingInitializedEventHandler();
    public delegate void RenderingDataLoadedEventHandler(Stream stream);
    public delegate void RenderingFollowPathChangedEventHandler(bool followPath);
    public delegate void RenderingOutofMemoryRaisedEventHandler();
    public delegate void RenderingItemSelectedEventHandler(UInt32 block_id);
	public delegate void RenderingCompatibilityModeChangedEventHandler();
	public delegate void RenderingMouseDownEventHandler(MouseEventArgs e);
}
