namespace Ui.Models
{
    /// <summary>
    /// Display state of one pocket number in the tool table.
    /// </summary>
    public class PocketInfo : ToolInfo
    {
        private bool notFillable;

        /// <summary>
        /// True for a pocket that can never hold a tool.
        /// </summary>
        public bool NotFillable
        {
            get => this.notFillable;
            set => this.Set(nameof(this.NotFillable), ref this.notFillable, value);
        }
    }
}
