using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Plasma.Views.ChildWindow.PresetsLibrary
{
    public partial class chPresetApplyForEachWindow : Window
    {
        public chPresetApplyForEachWindow()
        {
            // Runs before InitializeComponent, so the named XAML elements are still null at this
            // point.
            AttachViewModel(this);
            this.InitializeComponent();
        }
    }
}
