namespace Ui.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for mToolInfoControlView.xaml
    /// </summary>
    public partial class mToolInfoControlView : UserControl
    {
        /// <summary>
        /// Конструктор представления элемента управления данных об инструменте.
        /// </summary>
        public mToolInfoControlView()
        {
            // Builds the elements declared in the markup; the displayed tool data comes from
            // bindings only.
            this.InitializeComponent();
        }
    }
}
