/*
 * Declares a private flags enum for this view model's partial class.
 */
using System;
using GalaSoft.MvvmLight;


namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, Ui.Abstract.IControlActionEventPublisher, Ui.Abstract.IControlsUpdatedEventSubscriber
    {
        [Flags]
        private enum UpdateFlags
        {
            None = 0,
            /// <summary>
            /// Value 4 is bit 2 alone, so it combines with other flags by bitwise OR.
            /// </summary>
            SelectedDevice = 4
        }

    }
}
