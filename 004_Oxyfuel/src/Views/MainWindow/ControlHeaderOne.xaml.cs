namespace Oxyfuel.Views.MainWindow
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class ControlHeaderOne : UserControl, IComponentConnector
    {
        /// <summary>
        /// Fields below are assigned only by Connect, as LoadComponent reaches each named element.
        /// They stay null until InitializeComponent has run.
        /// </summary>
        internal Grid GridControlHeaderOneBackground;
        internal TextBlock LabelServerInfo;
        internal TextBox TboxServerInfo;
        internal System.Windows.Controls.Primitives.ToggleButton LedServerModeState;
        internal TextBlock LabelTimeElapsed;
        internal TextBox TboxTimeElapsed;
        internal TextBlock LabelCurDeviceInfoPlcm;
        internal TextBox TboxCurDeviceInfoPlcm;
        internal System.Windows.Controls.Primitives.ToggleButton LedPlcmDeviceState;
        private bool _contentLoaded;

        /// <summary>
        /// The static constructor runs once per type, before the first instance is created, so
        /// module setup precedes every VerifyRuntime and layout load.
        /// </summary>
        static ControlHeaderOne()
        {
            InitializeModule();
        }

        /// <summary>
        /// Runtime checks run before the layout loads, so a failing check stops construction before
        /// any element is created.
        /// </summary>
        public ControlHeaderOne()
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
            Uri resourceLocator = new Uri(GetString(1254), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        /// <summary>
        /// Each connectionId matches the order of the named elements in the layout. Reordering or
        /// inserting elements changes the ids, so the cases must be updated to match.
        /// </summary>
        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.GridControlHeaderOneBackground = (Grid) target;
                    return;

                case 2:
                    this.LabelServerInfo = (TextBlock) target;
                    return;

                case 3:
                    this.TboxServerInfo = (TextBox) target;
                    return;

                case 4:
                    this.LedServerModeState = (System.Windows.Controls.Primitives.ToggleButton) target;
                    return;

                case 5:
                    this.LabelTimeElapsed = (TextBlock) target;
                    return;

                case 6:
                    this.TboxTimeElapsed = (TextBox) target;
                    return;

                case 7:
                    this.LabelCurDeviceInfoPlcm = (TextBlock) target;
                    return;

                case 8:
                    this.TboxCurDeviceInfoPlcm = (TextBox) target;
                    return;

                case 9:
                    this.LedPlcmDeviceState = (System.Windows.Controls.Primitives.ToggleButton) target;
                    return;
            }
            // Reached only for an id with no case. No field is assigned, and the loaded flag stays
            // set.
            this._contentLoaded = true;
        }

        internal static void VerifyRuntime()
        {
            RuntimeGuard.Current.Verify();
        }

        /// <summary>
        /// The layout location comes from this table by id, so the id must match the entry for this
        /// view's layout.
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
