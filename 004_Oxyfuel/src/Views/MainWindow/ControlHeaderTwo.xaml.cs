namespace Oxyfuel.Views.MainWindow
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class ControlHeaderTwo : UserControl, IComponentConnector
    {
        /// <summary>
        /// Fields below are assigned only by Connect during layout loading. They are null before
        /// InitializeComponent and stay null if their element is missing.
        /// </summary>
        internal Grid GridControlHeaderTwoBackground;
        internal System.Windows.Controls.Primitives.ToggleButton BtnSetSimulation;
        internal System.Windows.Controls.Primitives.ToggleButton BtnShowThcSimulationSettings;
        internal TextBlock LabelTimeToComplete;
        internal System.Windows.Controls.Primitives.ToggleButton BtnCalculateTime;
        internal TextBox TboxTimeToComplete;
        internal TextBlock LabelCurrentOxyMode;
        internal TextBox TboxCurrentOxyMode;
        internal System.Windows.Controls.Primitives.ToggleButton LedCurrentOxyModeState;
        private bool _contentLoaded;

        /// <summary>
        /// The static constructor runs once, before the first ControlHeaderTwo is built, so module
        /// setup always precedes the instance checks and layout load.
        /// </summary>
        static ControlHeaderTwo()
        {
            InitializeModule();
        }

        /// <summary>
        /// Runtime checks come first, so a failing check aborts construction before the layout is
        /// loaded.
        /// </summary>
        public ControlHeaderTwo()
        {
            VerifyRuntime();
            VerifyRuntime(this);
            this.InitializeComponent();
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Uri resourceLocator = new Uri(GetString(1372), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        /// <summary>
        /// The ids follow the order of the named elements in the layout, with the grid as 1 and the
        /// oxy mode LED as 9. Any change to that order needs the cases renumbered.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.GridControlHeaderTwoBackground = (Grid) target;
                    return;

                case 2:
                    this.BtnSetSimulation = (System.Windows.Controls.Primitives.ToggleButton) target;
                    return;

                case 3:
                    this.BtnShowThcSimulationSettings = (System.Windows.Controls.Primitives.ToggleButton) target;
                    return;

                case 4:
                    this.LabelTimeToComplete = (TextBlock) target;
                    return;

                case 5:
                    this.BtnCalculateTime = (System.Windows.Controls.Primitives.ToggleButton) target;
                    return;

                case 6:
                    this.TboxTimeToComplete = (TextBox) target;
                    return;

                case 7:
                    this.LabelCurrentOxyMode = (TextBlock) target;
                    return;

                case 8:
                    this.TboxCurrentOxyMode = (TextBox) target;
                    return;

                case 9:
                    this.LedCurrentOxyModeState = (System.Windows.Controls.Primitives.ToggleButton) target;
                    return;
            }
            // Reached only for an id that has no case. Nothing is assigned, and the flag stays
            // set.
            this._contentLoaded = true;
        }

        internal static void VerifyRuntime()
        {
            RuntimeGuard.Current.Verify();
        }

        /// <summary>
        /// The id must select this view's layout entry. Another view's id would load the wrong
        /// layout into this control.
        /// </summary>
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
