/*
 * Backs a plug-in settings dialog, tracking whether plug-in settings changed and what result the
 * dialog should report. Its commands change two bindable flags, IsChanged and DialogResult, and
 * pass real work to the main window view model taken from the MvvmLight container. RegisterChanges
 * marks the dialog dirty. Apply clears the flag and asks the main view model to apply plug-in
 * state. OK reports true only if changes were registered since the last Apply or OK. Install picks
 * a .pix file and forwards its path.
 */
namespace Ui.ViewModels
{
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using Microsoft.Win32;

    public class PluginControlViewModel : ViewModelBase
    {
        #region Fields and Constants
        private MainWindowViewModel _viewModel;
        private bool? _dialogResult;
        private bool _isChanged;
        #endregion Fields and Constants

        #region Constructors
        /// <summary>
        /// Works on the plug-in list of the main window's view model.
        /// </summary>
        public PluginControlViewModel()
        {
            // Takes the instance registered in SimpleIoc.Default, so MainWindowViewModel must be
            // registered before this view model is built, and later calls reach that same shared
            // main view model.
            _viewModel = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<MainWindowViewModel>();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the Dialog result.
        /// </summary>
        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                // Raises PropertyChanged only on a real change; for a nullable bool, null and
                // false count as different values.
                if (_dialogResult != value)
                {
                    _dialogResult = value;
                    RaisePropertyChanged("DialogResult");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates if the settings are changed
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Same guard as DialogResult, so setting false when already false raises no
                // notification.
                if (_isChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion Properties

        #region Commands
        private ICommand _okCommand;
        /// <summary>
        /// Gets the ok command.
        /// </summary>
        public ICommand PluginsOKCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // object; the other command properties follow this pattern.
                return _okCommand ?? (_okCommand = new RelayCommand(PlugnisOkCommandHandler));
            }
        }

        private ICommand _closeCommand;
        /// <summary>
        /// Gets the close command.
        /// </summary>
        public ICommand PluginsCancelCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(CancelCommandHandler)); }
        }

        private ICommand _applyCommand;
        /// <summary>
        /// Gets the apply command.
        /// </summary>
        public ICommand PluginsApplyCommand
        {
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(ApplyCommandHandler)); }
        }

        private ICommand _installCommand;

        public ICommand PluginInstallCommand
        {
            get { return _installCommand ?? (_installCommand = new RelayCommand(PluginInstallHandler)); }
        }

        private ICommand _removeCommand;

        public ICommand PluginRemoveCommand
        {
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(PluginRemoveHandler)); }
        }

        private ICommand _registerChangesCommand;

        public ICommand RegisterChangesCommand
        {
            get { return _registerChangesCommand ?? (_registerChangesCommand = new RelayCommand(RegisterChangesHandler)); }
        }

        #endregion Commands

        #region Methods
        /// <summary>
        /// Handles the Plugins the ok command.
        /// </summary>
        private void HandleOkCommand()
        {
        }

        /// <summary>
        /// Handles the ok command.
        /// </summary>
        private void PlugnisOkCommandHandler()
        {
            // For example, after Apply clears the flag, OK with no further edits sets DialogResult
            // to false rather than true.
            if (!IsChanged)
            {
                IsChanged = false;
                DialogResult = false;
                return;
            }

            IsChanged = false;
            DialogResult = true;
        }

        /// <summary>
        /// Handles the Cancel command.
        /// </summary>
        private void CancelCommandHandler()
        {
            IsChanged = false;
            DialogResult = false;
        }

        /// <summary>
        /// Handles the Apply command.
        /// </summary>
        private void ApplyCommandHandler()
        {
            // The flag is cleared before applying, so a later OK reports false unless new changes
            // are registered in between.
            IsChanged = false;
            _viewModel.ApplyPluginsState();
        }

        private void RegisterChangesHandler()
        {
            // Whatever the view binds to this command only sets the dirty flag; nothing is applied
            // until Apply runs.
            this.IsChanged = true;
        }

        private void PluginInstallHandler()
        {
            var dialog = new OpenFileDialog { DefaultExt = ".pix" };
            dialog.Filter = PluginInstallFilter();
            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, so comparing with true treats null and false
            // alike as a cancelled dialog.
            if (result == true && dialog.FileName != string.Empty)
            {
                // Open document
                _viewModel.PluginInstallRequested(dialog.FileName);
            }
        }

        private static string PluginInstallFilter()
        {
            // The filter is the label resource, then the .pix pattern, then the all-files
            // resource. The resources must supply the descriptions and '|' separators so the text
            // forms valid pairs, or assigning Filter throws ArgumentException.
            var otherExtensions = new StringBuilder((string)Application.Current.FindResource("OtherExtenstionsLabel"));
            otherExtensions.Append("*.pix");
            otherExtensions.Append((string)Application.Current.FindResource("AllFilesFilter"));
            // Filter files by extension 
            return otherExtensions.ToString();
        }

        private void PluginRemoveHandler()
        {

        }
        #endregion Methods
    }
}
