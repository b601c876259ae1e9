using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Plasma.ViewModels;

namespace Plasma.Views.ChildWindow.PresetsLibrary
{
    public partial class chPresetApplyForEachWindow : Window
    {
        /// <summary>
        /// The dialog's share of the preset library window's height.
        /// </summary>
        internal const double HeightRatio = 0.8;

        /// <summary>
        /// The dialog's share of the preset library window's width.
        /// </summary>
        internal const double WidthRatio = 0.5;

        /// <summary>
        /// The largest height of the dialog before display scaling.
        /// </summary>
        internal const double MaximumDialogHeight = 720;

        /// <summary>
        /// The largest width of the dialog before display scaling.
        /// </summary>
        internal const double MaximumDialogWidth = 480;

        public chPresetApplyForEachWindow()
        {
            // Runs before InitializeComponent, so the named XAML elements are still null at this
            // point.
            AttachViewModel(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Closes the window when the view model it is given as DataContext sets CloseTrigger.
        /// </summary>
        private static void AttachViewModel(Window window)
        {
            PropertyChangedEventHandler closeOnTrigger = (sender, e) =>
            {
                if (e.PropertyName == nameof(PresetApplyForEachViewModel.CloseTrigger) && ((PresetApplyForEachViewModel)sender).CloseTrigger)
                {
                    window.Close();
                }
            };

            window.DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is PresetApplyForEachViewModel oldViewModel)
                {
                    oldViewModel.PropertyChanged -= closeOnTrigger;
                }

                if (e.NewValue is PresetApplyForEachViewModel newViewModel)
                {
                    newViewModel.PropertyChanged += closeOnTrigger;
                }
            };
        }
    }
}
