namespace Ui.Models
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// One line of the loaded G-code program, numbered from zero.
    /// </summary>
    public class GCodeString : ObservableObject
    {
        private bool isNextToExecute;

        public GCodeString(int stringNumber, string text)
        {
            this.StringNumber = stringNumber;
            this.Text = text;
        }

        /// <summary>
        /// Zero-based index of the line in the program.
        /// </summary>
        public int StringNumber { get; }

        /// <summary>
        /// Text of the line.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// True for the line the controller executes next.
        /// </summary>
        public bool IsNextToExecute
        {
            get => this.isNextToExecute;
            set => this.Set(nameof(this.IsNextToExecute), ref this.isNextToExecute, value);
        }
    }
}
