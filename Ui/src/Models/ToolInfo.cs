namespace Ui.Models
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// Display state of one tool number in the tool table: its shown name and whether a tool
    /// already uses it.
    /// </summary>
    public class ToolInfo : ObservableObject
    {
        private string name = string.Empty;
        private bool notUsed = true;

        /// <summary>
        /// Localized name shown for the tool number.
        /// </summary>
        public string Name
        {
            get => this.name;
            set => this.Set(nameof(this.Name), ref this.name, value);
        }

        /// <summary>
        /// True while no tool in the table uses this number.
        /// </summary>
        public bool NotUsed
        {
            get => this.notUsed;
            set => this.Set(nameof(this.NotUsed), ref this.notUsed, value);
        }
    }
}
