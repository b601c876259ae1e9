/*
 * Code-behind for a recent-files window. The constructor runs the shared runtime setup and
 * registration, builds the XAML tree, then watches the list box's container generator. Once item
 * containers exist, keyboard focus moves to the selected entry's container.
 */
namespace Ui.Views {
    using System;
    using System.Runtime.CompilerServices;
    using ProtectionRuntime;
    using static ProtectionRuntime.RuntimeGuard;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    
    
    /// <summary>
    /// RecentFilesView
    /// </summary>
    public partial class RecentFilesView : Window {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            RuntimeGuard.Instance.Initialize();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecentFilesView() {
            InitializeRuntime();
            RegisterComponent(this);
            this.InitializeComponent();
            // This must follow InitializeComponent, which assigns LbRecentFileList; subscribing
            // earlier would dereference null.
            LbRecentFileList.ItemContainerGenerator.StatusChanged += new System.EventHandler(this.OnItemContainerStatusChanged);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemContainerStatusChanged(object sender, System.EventArgs e) {
            // StatusChanged also fires for other generator states, and only a finished generation
            // has containers to look up.
            if (LbRecentFileList.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated) {
                ListBoxItem listBoxItem = (LbRecentFileList.ItemContainerGenerator.ContainerFromItem(LbRecentFileList.SelectedItem) as ListBoxItem);
                // This is null when nothing is selected or when the selected item has no generated
                // container.
                if (listBoxItem != null) {
                    listBoxItem.Focus();
                }
            }
        }
    }
}
