namespace Common.Views
{
    /// <summary>
    /// A turning circle shown while work is in progress.
    /// </summary>
    public partial class ProgressCircle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressCircle"/> class.
        /// </summary>
        public ProgressCircle()
        {
            InitializeComponent();
        }
    }
}
