/*
 * A WPF Canvas subclass that adds nothing beyond a parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plugins.Pendant.Drawing {
    public class DrawingCanvas : Canvas {
        public DrawingCanvas() { }

    }
}
