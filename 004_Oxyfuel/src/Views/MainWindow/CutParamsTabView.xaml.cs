namespace Oxyfuel.Views.MainWindow
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class CutParamsTabView : UserControl, IComponentConnector
    {
        internal Grid GdCutParamsTab;
        internal GroupBox GbCutParams;
        internal ContentControl RegParamsControl;
        internal GroupBox GbPresetControl;
        private bool _contentLoaded;

        static CutParamsTabView()
        {
            InitializeModule();
        }

        public CutParamsTabView()
        {
            VerifyRuntime();
            VerifyRuntime(this);
            this.InitializeComponent();
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Uri resourceLocator = new Uri(GetString(1490), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.GdCutParamsTab = (Grid) target;
                    return;

                case 2:
                    this.GbCutParams = (GroupBox) target;
                    return;

                case 3:
                    this.RegParamsControl = (ContentControl) target;
                    return;

                case 4:
                    this.GbPresetControl = (GroupBox) target;
                    return;
            }
            this._contentLoaded = true;
        }

        internal static void VerifyRuntime()
        {
            RuntimeGuard.Current.Verify();
        }

        internal static string GetString(int id)
        {
            return (string) StringTable.Current.Get(id);
        }

        internal static void InitializeModule()
        {
            ModuleInitializer.Current.Run();
        }
    }
}
