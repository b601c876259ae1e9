using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Plugins.Pendant.ViewModels;

namespace Plugins.Pendant.Views.Devices
{
    /// <summary>
    /// Editor of a WHB04L profile: the action of every key and the wheel speed.
    /// </summary>
    public partial class Whb04LView : UserControl
    {
        public Whb04LView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wheel speed is taken when the slider is let go.
        /// </summary>
        private void EncoderSliderDragCompleted(object sender, DragCompletedEventArgs e)
        {
            ((Whb04LViewModel)DataContext).EncoderSpeedSliderDragCompletedCommand.Execute(e);
        }
    }
}
