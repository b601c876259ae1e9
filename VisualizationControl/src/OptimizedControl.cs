// Stand-in for the OpenGL drawing surface of the 3-D view; the renderer is not rebuilt, so this
// plain Windows Forms control only shows its background colour.
using System.Windows.Forms;

namespace VisualizationControl
{
    /// <summary>
    /// The child of VisualizationUserControl's WindowsFormsHost. Its handle and size go to the
    /// RenderingManager, its mouse and paint events to the OptimizedControl_* handlers.
    /// </summary>
    public class OptimizedControl : Control
    {
    }
}
