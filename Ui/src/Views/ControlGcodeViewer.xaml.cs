/*
 * Defines a list box that, on selection changes made outside a mouse capture, scrolls its inner
 * scroll viewer to keep the selected item near mid-view; the user control is an empty shell.
 */
using System.Windows;
using Common.Helpers.Methods;
using System.Windows.Controls;
using System;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for ControlGcodeViewer.xaml
    /// </summary>
    public partial class ControlGcodeViewer : UserControl
    {
        public ControlGcodeViewer()
        {
            InitializeComponent();
        }
    }
    public class GCodeViewer : ListBox
    {
        private ScrollViewer ListBoxScrollViewer;

        public GCodeViewer()
            : base()
        {
            // The scroll viewer comes from the control template, so it is looked up only after
            // loading.
            this.Loaded += new RoutedEventHandler(this.GetInnerScrollViewer);
        }

        private void GetInnerScrollViewer(object sender, RoutedEventArgs e)
        {
            ListBoxScrollViewer = (ScrollViewer)(HelperMethods.GetChildByType(this, typeof(ScrollViewer)));
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            if (ListBoxScrollViewer == null)//not yet set at initialisation
            {
                return;
            }

            // Skips scrolling during mouse capture so a click or drag does not move the list under
            // the pointer.
            if (this.IsMouseCaptured)
            {
                return;
            }
            // Index 20 with a 10-row viewport gives offset 15, leaving the selection sixth from
            // the top.
            if (ListBoxScrollViewer.ViewportHeight > 0)

                this.ListBoxScrollViewer.ScrollToVerticalOffset(this.SelectedIndex - Math.Floor(ListBoxScrollViewer.ViewportHeight / 2));
            else
            {
                // With zero viewport height, a fixed six-row lead is used instead.
                this.ListBoxScrollViewer.ScrollToVerticalOffset(this.SelectedIndex - 6d);
            }

        }

    }
}
