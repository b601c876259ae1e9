/*
 * Backs a second WPF header control. The static constructor runs module initialization once per
 * type. Each instance constructor then runs the guard check and registers the instance before
 * building its XAML-defined content.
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

    public partial class ControlHeaderTwo : UserControl, IComponentConnector
    {
        static ControlHeaderTwo()
        {
            InitializeModule();
        }

        public ControlHeaderTwo()
        {
            VerifyRuntime();
            VerifyRuntime(this);
            // This runs after both guard calls, so registration sees the control before its
            // children exist.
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
            // A non-string table entry makes this cast throw, and a null entry comes back as null.
            return (string) StringTable.Current.Get(id);
        }

        internal static void InitializeModule()
        {
            ModuleInitializer.Current.Run();
        }
    }
}
