/*
 * Code-behind for a window with a recent-files list box that keeps the selected entry usable from
 * the keyboard: it focuses that entry once its container exists and scrolls each new selection
 * into view.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class VerticalRecentFilesView : Window
    {
        public VerticalRecentFilesView()
        {
            InitializeComponent();

            // List item containers are built during layout, not in the constructor, so focusing
            // must wait for this generator event.
            LbRecentFileList.ItemContainerGenerator.StatusChanged += OnItemContainerGeneratorStatusChanged;
        }

        void OnItemContainerGeneratorStatusChanged(object s, System.EventArgs e)
        {
            // once the containers exist, move the focus to the selected item
            if (LbRecentFileList.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                var containerItm = LbRecentFileList.ItemContainerGenerator.ContainerFromItem(LbRecentFileList.SelectedItem) as ListBoxItem;
                // ContainerFromItem yields null when nothing is selected or the item has no
                // container yet.
                if (containerItm != null)
                {
                    containerItm.Focus();
                }
            }
        }

        void LbRecentFileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A pure deselection leaves AddedItems empty, so there is nothing to scroll to.
            if (e.AddedItems.Count > 0)
            {
                (sender as ListBox).ScrollIntoView((sender as ListBox).SelectedItem);
            }
        }
    }
}
