/*
 * Backs a WPF user control. The static constructor runs the module initializer once, before the
 * first instance is built. Each instance then verifies the runtime guard and registers itself with
 * it before loading its XAML.
 */
namespace Oxyfuel.Views.MainWindow
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using ProtectionRuntime;

    public partial class ControlHeaderOne : UserControl, IComponentConnector
    {
        static ControlHeaderOne()
        {
            InitializeModule();
        }

        public ControlHeaderOne()
        {
            VerifyRuntime();
            VerifyRuntime(this);
            // This call comes last, so both guard calls happen before any XAML child is created.
            this.InitializeComponent();
        }

        internal static void VerifyRuntime()
        {
            RuntimeGuard.Current.Verify();
        }

        internal static void VerifyRuntime(object component)
        {
            RuntimeGuard.RegisterComponent(component);
        }

        internal static string GetString(int id)
        {
            // The explicit cast throws InvalidCastException for a non-string entry and passes null
            // through.
            return (string) StringTable.Current.Get(id);
        }

        internal static void InitializeModule()
        {
            ModuleInitializer.Current.Run();
        }
    }
}
