/*
 * Keeps a DataGrid's selected item scrolled into view when the grid loads and after every
 * selection change. The handlers are static and take the grid from the sender, so the behavior
 * holds no state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]
    public class ScrollIntoViewForDataGridBehavior : Behavior<DataGrid> {
        protected override void OnAttached() {
            base.OnAttached();
            this.AssociatedObject.Loaded+=HandleLoadedEvent;
            this.AssociatedObject.SelectionChanged+=HandleSelectionChangedEvent;
        }

        static void HandleLoadedEvent(object sender,RoutedEventArgs routedEventArgs) {
            ScrollViewToSelected(sender);
        }

        static void HandleSelectionChangedEvent(object sender,SelectionChangedEventArgs e) {
            ScrollViewToSelected(sender);
        }

        static void ScrollViewToSelected(object sender) {
            var dataGrid=(DataGrid) sender;
            if(dataGrid.SelectedItem!=null) {
                // Scrolling is queued on the dispatcher so it runs after the current selection
                // handling. UpdateLayout first brings the grid's layout up to date so the item can
                // be located.
                dataGrid.Dispatcher.BeginInvoke(new System.Action(() => {
                                                                      dataGrid.UpdateLayout();
                                                                      // The selection may have been cleared between
                                                                      // queueing and running, so it is checked again.
                                                                      if(dataGrid.SelectedItem!=null) {
                                                                          dataGrid.ScrollIntoView(dataGrid.SelectedItem);
                                                                      }
                                                                  }));
            }
        }

        protected override void OnDetaching() {
            base.OnDetaching();
            this.AssociatedObject.Loaded-=HandleLoadedEvent;
            this.AssociatedObject.SelectionChanged-=HandleSelectionChangedEvent;
        }
    }
}
