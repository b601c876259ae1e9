/*
 * Makes a WPF ComboBox act when the user picks the item that is already selected. A mouse-up
 * handler is attached while the pointer is over the combo box. When the dropdown is open and the
 * button is released over the highlighted selected item, the selection is cleared and set again.
 */
using System.Windows.Controls;
using System.Windows.Input;
using ComboBox = System.Windows.Controls.ComboBox;

namespace Shared.Helpers
{
    public class ComboBoxSelectedSameItemBehavior :  System.Windows.Interactivity.Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            ComboBox cb = this.AssociatedObject;
            if (cb != null)
            {
                cb.MouseEnter += new MouseEventHandler(Cb_MouseEnter);
                cb.MouseLeave += new MouseEventHandler(Cb_MouseLeave);
            }
        }

        protected override void OnDetaching()
        {
            ComboBox cb = AssociatedObject;

            if (cb != null)
            {
                // Removing works with a new delegate instance, because delegates with the same
                // target and method compare equal.
                cb.MouseEnter -= new MouseEventHandler(Cb_MouseEnter);
                cb.MouseLeave -= new MouseEventHandler(Cb_MouseLeave);
            }
        }




        void Cb_MouseLeave(object sender, MouseEventArgs e)
        {
            AssociatedObject.PreviewMouseUp -= new System.Windows.Input.MouseButtonEventHandler(HandlePreviewMouseDown); 
        }

        void Cb_MouseEnter(object sender, MouseEventArgs e)
        {
            // The handler is attached on enter and removed on leave, so mouse-ups are watched only
            // while the pointer is over the control.
            AssociatedObject.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(HandlePreviewMouseDown);
        }


        private void HandlePreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ComboBox cb = e.Source as ComboBox;
            // This acts only when the dropdown is open and the mouse is not directly over the
            // combo box element itself but over something inside it.
            if (cb != null && cb.IsDropDownOpen && !cb.IsMouseDirectlyOver)
            {
                // ContainerFromItem returns the ComboBoxItem that shows the current selection, or
                // null if that container has not been generated.
                ComboBoxItem selectItem = cb.ItemContainerGenerator.ContainerFromItem(cb.SelectedItem) as ComboBoxItem;
                // The selected item being both highlighted and under the mouse means the release
                // landed on the item that is already selected.
                if (selectItem != null && selectItem.IsHighlighted && selectItem.IsMouseOver)
                {
                   // Clearing and reassigning the same item sends a selection update to the binding;
                   // the dropdown then closes as for any other pick.
                   object sameItem = cb.SelectedItem;
                   cb.SelectedItem = null;
                   cb.SelectedItem = sameItem;
                }
            }
        }
    }
}
