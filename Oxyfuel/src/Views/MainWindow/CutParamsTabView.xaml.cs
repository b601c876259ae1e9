/*
 * Backs the cut-parameters tab as a WPF user control. Type initialization runs the module
 * initializer once. Every constructor call verifies the runtime guard, registers the new instance,
 * and only then loads the XAML.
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

    public partial class CutParamsTabView : UserControl, IComponentConnector
    {
        static CutParamsTabView()
        {
            InitializeModule();
        }

        public CutParamsTabView()
        {
            VerifyRuntime();
            VerifyRuntime(this);
            // The order matters: the guard is consulted and the instance registered before any
            // XAML element is created.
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
            // This cast fails with InvalidCastException if the entry is not a string; null is
            // returned unchanged.
            return (string) StringTable.Current.Get(id);
        }

        internal static void InitializeModule()
        {
            ModuleInitializer.Current.Run();
        }
    }
}
