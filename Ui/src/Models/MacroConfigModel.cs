/*
 * Mutable holder for a macro setting's type, numeric id and text; the text becomes an empty string
 * when the constructor is called without it.
 */
namespace Ui.Models
{
    public class MacroConfigModel
    {
        private int id;
        private string type;
        private string text;
        public int Id { get => id; set => id = value; }
        public string Type { get => type; set => type = value; }
        public string Text { get => text; set => text = value; }

        public MacroConfigModel(string type, int id, string text = "")
        {
            this.Text = text;
            this.Id = id;
            this.Type = type;
        }
    }
}
