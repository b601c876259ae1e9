/*
 * Keeps a ListBox's selected item scrolled into view when the list loads and after every selection
 * change. The static handlers take the ListBox from the sender, so no per-instance state is kept.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]
    public class ScrollIntoViewForListBoxBehavior : Behavior<ListBox> {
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
            var listBox=(ListBox) sender;
            if(listBox.SelectedItem!=null) {
                // Deferring through the dispatcher lets the selection change finish first.
                // UpdateLayout then refreshes the layout so ScrollIntoView can find the item's
                // position.
                listBox.Dispatcher.BeginInvoke(new System.Action(() => {
                                                                     listBox.UpdateLayout();
                                                                     // Checked again because the selection can become
                                                                     // empty before the queued action runs.
                                                                     if(listBox.SelectedItem!=null) {
                                                                         listBox.ScrollIntoView(listBox.SelectedItem);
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
