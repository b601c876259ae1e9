namespace Ui.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for stServerDetection.xaml
    /// </summary>
    public partial class stServerDetection : UserControl
    {
        /// <summary>
        /// Конструктор страницы ввода данных сервера.
        /// </summary>
        public stServerDetection()
        {
            // Builds the elements declared in the markup; there is no code-behind logic beyond
            // this.
            this.InitializeComponent();
        }
    }
}
