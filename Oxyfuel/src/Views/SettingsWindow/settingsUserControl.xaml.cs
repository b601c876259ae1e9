/*
 * Code-behind for a WPF user control declared in XAML; its constructor hands the instance to
 * RegisterControl, then loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using static ProtectionRuntime.RuntimeGuard;

namespace Oxyfuel.Views.SettingsWindow
{
    /// <summary>
    /// User Control for Settings
    /// </summary>
    public partial class settingsUserControl : UserControl
    {
        public settingsUserControl()
        {
            RegisterControl(this);
            // InitializeComponent builds the child controls declared in the matching XAML file.
            this.InitializeComponent();
        }
    }
}
