/*
 * Backs a picker view for choosing among the WHB04B pendant variants. ClickToDeviceCmd stores the
 * chosen input type and asks the shared PendantMainViewModel to switch to it. CancelCmd resets the
 * choice to Unknown and tells the main view model to unselect the device.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Models;
using System.Windows;
using System.Windows.Input;

namespace Plugins.Pendant.ViewModels
{
    public class Whb04BNewDeviceSelectionViewModel : ViewModelBase
    {
        private PendantInputType _selectedWhb;
        public PendantInputType SelectedWhb
        {
            get { return _selectedWhb; }
            set { Set(ref _selectedWhb, value); }
        }

        private readonly PendantMainViewModel _mainViewModel;

        public Whb04BNewDeviceSelectionViewModel()
        {
            // In design mode the main view model is not resolved, so _mainViewModel stays null
            // there.
            if (IsInDesignMode)
            {
                return;
            }
            _mainViewModel = SimpleIoc.Default.GetInstance<PendantMainViewModel>();
        }

        private void ClickToDevice(PendantInputType obj)
        {
            // The selection is stored first, so RequestChangeDeviceType receives the value that
            // SelectedWhb now holds.
            SelectedWhb = obj;
            _mainViewModel.RequestChangeDeviceType(SelectedWhb);
        }

        private ICommand _clickToDeviceCmd;
        public ICommand ClickToDeviceCmd
        {
            get
            {
                // Created on the first get and then cached, so every binding gets the same command
                // instance.
                return _clickToDeviceCmd ?? (_clickToDeviceCmd
                    = new RelayCommand<PendantInputType>(ClickToDevice));
            }
        }

        private void Cancel()
        {
            // Unknown is the value this view model uses for "no device chosen".
            SelectedWhb = PendantInputType.Unknown;
            _mainViewModel.UnselectDevice();
        }
        private ICommand _cancelCmd;
        public ICommand CancelCmd
        {
            get
            {
                return _cancelCmd ?? (_cancelCmd
                    = new RelayCommand(Cancel));
            }
        }
    }
}
