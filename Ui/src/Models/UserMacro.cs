namespace Ui.Models
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// A user macro button: its position, the caption shown on it and the function it runs.
    /// </summary>
    public class UserMacro : ObservableObject
    {
        private int id;
        private string caption;
        private string action;

        public UserMacro()
            : this(0, string.Empty, string.Empty)
        {
        }

        public UserMacro(int id, string caption, string action)
        {
            this.id = id;
            this.caption = caption ?? string.Empty;
            this.action = action ?? string.Empty;
        }

        /// <summary>
        /// Position of the macro in the list.
        /// </summary>
        public int Id
        {
            get => this.id;
            set => this.Set(nameof(this.Id), ref this.id, value);
        }

        /// <summary>
        /// Text shown on the macro button.
        /// </summary>
        public string Caption
        {
            get => this.caption;
            set => this.Set(nameof(this.Caption), ref this.caption, value);
        }

        /// <summary>
        /// Name of the configured function the macro runs; empty for none.
        /// </summary>
        public string Action
        {
            get => this.action;
            set => this.Set(nameof(this.Action), ref this.action, value);
        }

        /// <summary>
        /// Copy with the same values.
        /// </summary>
        public UserMacro Clone()
        {
            return new UserMacro(this.id, this.caption, this.action);
        }
    }
}
