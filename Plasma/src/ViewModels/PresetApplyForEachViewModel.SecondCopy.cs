/*
 * Holds the state for a preset list: a collection view source, the preset view models it can show,
 * and a closing flag that PresetViewModel.SetCloseTrigger writes.
 */
namespace Plasma.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Ioc;

    using Microsoft.Win32;

    using Plasma.Core;
    using Plasma.Enumerations;
    using Plasma.Models;

    using Shared.Core;
    using Shared.Models;

    using Ui.Constants;
    using Ui.Core;
    using Pm = Shared.Models.PMID;
    using PmPa = Plasma.Models.PMID;

    using Buttons = System.Windows.MessageBoxButton;
    using Common.Collections;
    using Common.Helpers.Methods;
    using Common.Helpers.Methods.OsInterop;
    using TextBox = System.Windows.Controls.TextBox;

    internal class PresetApplyForEachViewModel : ViewModelBase
    {
        /// <summary>
        /// A WPF CollectionViewSource that PresetViewModel's SetCollectionSource and
        /// GetCollectionView forwarders can work on, since they accept any CollectionViewSource
        /// passed as object.
        /// </summary>
        public CollectionViewSource PresetsCVS { get; set; }

        /// <summary>
        /// A public field, not a property, and not initialized here, so it stays null until
        /// something assigns it.
        /// </summary>
        public ObservableCollection<PresetViewModel> Presets;

        /// <summary>
        /// A plain auto-property: assigning it, as SetCloseTrigger does, raises no property-change
        /// notification from this class.
        /// </summary>
        public bool CloseTrigger { get; set; }
    }
}
