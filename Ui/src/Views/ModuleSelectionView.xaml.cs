using System.ComponentModel;
using System.Windows;
using Ui.ViewModels;

namespace Ui.Views
{
    /// <summary>
    /// Lets the user choose the module to start; the window closes with the view model's
    /// DialogResult once a module is confirmed.
    /// </summary>
    public partial class ModuleSelectionView : Window
    {
        public ModuleSelectionView()
        {
            InitializeComponent();
            DataContextChanged += (sender, e) =>
            {
                if (e.NewValue is INotifyPropertyChanged viewModel)
                {
                    viewModel.PropertyChanged += ViewModelPropertyChanged;
                }
            };
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ModuleSelectionViewModel.DialogResult))
            {
                DialogResult = ((ModuleSelectionViewModel)sender).DialogResult;
            }
        }
    }
}
