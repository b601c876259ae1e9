using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Plugins.Pendant.ViewModels;

namespace Plugins.Pendant.Views.Devices
{
    /// <summary>
    /// Editor of a gray WHB04B profile: the action of every key, alone and with Fn, and the wheel speed.
    /// </summary>
    public partial class Whb04BGrayView : UserControl
    {
        public Whb04BGrayView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wheel speed is taken when the slider is let go.
        /// </summary>
        private void EncoderSliderDragCompleted(object sender, DragCompletedEventArgs e)
        {
            ((Whb04BGrayViewModel)DataContext).EncoderSpeedSliderDragCompletedCommand.Execute(e);
        }
    }
}
