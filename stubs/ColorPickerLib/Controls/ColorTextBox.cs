// Stand-in for ColorPickerLib's ColorTextBox (the library is not served by any registry here): the
// text box in which a colour is typed as #AARRGGBB, #RRGGBB or a colour name.
using System.Windows.Controls;
using System.Windows.Input;

namespace ColorPickerLib.Controls
{
    /// <summary>
    /// A text box for a colour value. Enter writes the text to its binding source at once.
    /// </summary>
    public class ColorTextBox : TextBox
    {
        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Enter)
            {
                GetBindingExpression(TextProperty)?.UpdateSource();
                e.Handled = true;
            }
        }
    }
}
