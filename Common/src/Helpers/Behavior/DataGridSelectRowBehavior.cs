/*
 * Selects the DataGrid row under the pointer on any mouse button press. It does this in the
 * tunnelling preview phase, before the grid's own handling, and first raises LostFocus on a
 * focused TextBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]
    public class DataGridSelectRowBehavior : Behavior<DataGrid> {
        protected override void OnAttached() {
            this.AssociatedObject.PreviewMouseDown+=this.HandlePreviewMouseDownEvent;
            base.OnAttached();
        }

        protected override void OnDetaching() {
            this.AssociatedObject.PreviewMouseDown-=this.HandlePreviewMouseDownEvent;
            base.OnDetaching();
        }

        void HandlePreviewMouseDownEvent(object sender,MouseButtonEventArgs args) {
            // HACK: for TextBox tabs out behavior
            if(Keyboard.FocusedElement is TextBox) {
                Keyboard.FocusedElement.RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent));
            }

            // ContainerFromElement walks up from the pressed element to its row. Presses on
            // headers or empty space yield null and leave the selection alone.
            var row = ItemsControl.ContainerFromElement(this.AssociatedObject,(DependencyObject) args.OriginalSource) as DataGridRow;
            if(row!=null) {
                row.IsSelected=true;
            }
        }
    }
}
