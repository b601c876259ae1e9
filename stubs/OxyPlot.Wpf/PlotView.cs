// Stand-in for OxyPlot.Wpf's PlotView (the package is not served by any registry here): a plain
// control that holds its PlotModel and controller but draws no chart. The model classes and the
// controller come from the served OxyPlot.Core package.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using OxyPlot;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Holds a <see cref="PlotModel"/> for display.
    /// </summary>
    public class PlotView : Control
    {
        /// <summary>
        /// Identifies the <see cref="Model"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register(nameof(Model), typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null));

        private IPlotController defaultController;

        /// <summary>
        /// Gets or sets the model to show.
        /// </summary>
        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        /// <summary>
        /// Gets the controller that maps mouse and keyboard input to plot actions.
        /// </summary>
        public IPlotController ActualController
        {
            get { return defaultController ?? (defaultController = new PlotController()); }
        }
    }
}
