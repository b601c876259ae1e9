/*
 * Pairs a textbox id with its value; the id is fixed after construction by its private setter
 * while the value stays writable.
 */
namespace Ui.Models
{
    public class MacroDialogTbModel
    {
        private int textboxId;
        private string textboxValue;
        public int TextboxIdProperty { get => textboxId; private set => textboxId = value; }
        public string TextboxValueProperty { get => textboxValue; set => textboxValue = value; }

        public MacroDialogTbModel(int id, string value)
        {
            TextboxIdProperty = id;
            TextboxValueProperty = value;
        }
    }
}
