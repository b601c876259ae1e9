/*
 * WPF user control code-behind whose constructor wraps XAML loading between two informational log
 * entries.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using VisualizationControl;
using Common;
using Shared.Core;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for mPreviewControlView.xaml
    /// </summary>
    public partial class mPreviewControlView : UserControl
    {
        public mPreviewControlView()
        {
            // Logged first, so if InitializeComponent throws, the missing second entry shows that
            // XAML loading failed.
            Logger.LogMessage("Preview control view loading", Logger.Level.Info, "");
            InitializeComponent();
            Logger.LogMessage("Preview control view Loaded with Ready to load object at Preview", Logger.Level.Info, "");
        }
    }
}
