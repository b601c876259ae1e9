/*
 * Keeps a help window tied to its owner window: its size limits follow the owner's size, and it
 * collapses when the owner is hidden.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ui.Views.ChildWindows
{
    /// <summary>
    /// Help Window for sheet alignment.
    /// </summary>
    public partial class SheetAlignmentHelpWindow : Window
    {
        /// <summary>
        /// Constructs the SheetAlignmentHelpWindow.
        /// </summary>
        /// <param name="owner">
        /// The window that owns this help window.
        /// </param>
        public SheetAlignmentHelpWindow(Window owner)
            : base()
        {
            this.Owner = owner;
            InitializeComponent();
            // Bound to the owner's ActualHeight, so the limit follows later owner resizes.
            this.SetBinding(FrameworkElement.MaxHeightProperty, new Binding("ActualHeight") { Source = owner });
            this.SetBinding(FrameworkElement.MaxWidthProperty, new Binding("ActualWidth") { Source = owner });
            // MinWidth and MaxWidth both bind to the owner's width, pinning the width to it: an
            // 800-pixel owner gives exactly 800.
            this.SetBinding(FrameworkElement.MinWidthProperty, new Binding("ActualWidth") { Source = owner });
            owner.IsVisibleChanged += (sender, e) =>
                                              {
                                                  // Only hiding acts here; the window stays collapsed
                                                  // when the owner reappears.
                                                  if (!((bool)e.NewValue))
                                                  {
                                                      Visibility = Visibility.Collapsed;
                                                  }
                                              };
        }
    }
}
