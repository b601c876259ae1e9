/*
 * Code-behind for a WPF user control whose content is declared in XAML and which adds no logic
 * beyond its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using static ProtectionRuntime.RuntimeGuard;

namespace Oxyfuel.Views.SettingsWindow
{
    /// <summary>
    /// User Control for Oxyfuel preheat signals
    /// </summary>
    public partial class SettingsOxyfuelPreheatSignalsControl : UserControl
    {
        public SettingsOxyfuelPreheatSignalsControl()
        {
            // Called before InitializeComponent, so the instance is passed on before any of its
            // XAML-declared children exist.
            RegisterControl(this);
            this.InitializeComponent();
        }
    }
}
