/*
 * Code-behind for a user control that runs the shared runtime initialization, registers the
 * instance and then loads its XAML, adding no further behavior.
 */
namespace Ui.Views {
    using System.Runtime.CompilerServices;
    using ProtectionRuntime;
    using static ProtectionRuntime.RuntimeGuard;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// mRapidRateControlView
    /// </summary>
    public partial class mRapidRateControlView : UserControl {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            RuntimeGuard.Instance.Initialize();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public mRapidRateControlView() {
            InitializeRuntime();
            // Registration comes before InitializeComponent, so the instance is registered while
            // its XAML-defined elements do not yet exist.
            RegisterComponent(this);
            this.InitializeComponent();
        }
    }
}
