using System.Windows;

namespace Ui.Views
{
    #region NotificationsView
    /// <summary>
    /// Notification confirmation dialog view.
    /// </summary>
    public partial class NotificationsView
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public NotificationsView()
        {
            // Loads the XAML, a scrollable ItemsControl that lists the notifications.
            InitializeComponent();
        }
        #endregion // Constructor
    }
    #endregion // NotificationsView
}
