#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ui.Models;
using Ui.Views;

#endregion

namespace Ui.ViewModels
{
    public class NotificationsViewModel : ViewModelBase
    {
        #region Fields
        
        private NotificationsView _notificationsView;
        
        private int _notificationId;
        private ObservableCollection<Notification> _notifications;

        private ICommand _sizeChangedCommand;
        private ICommand _notificationClickCommand;
        private bool _isVisible;
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with an empty toast stack.
        /// </summary>
        public NotificationsViewModel()
        {
            _notifications = new ObservableCollection<Notification>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the notifications shown in the toast stack
        /// </summary>
        public ObservableCollection<Notification> Notifications
        {
            get { return _notifications; }
            set { _notifications = value; RaisePropertyChanged("Notifications"); }
        }

        /// <summary>
        /// Gets the command for when the size of the toast changes
        /// </summary>
        public ICommand SizeChangedCommand
        {
            get { return _sizeChangedCommand ?? (_sizeChangedCommand = new RelayCommand<SizeChangedEventArgs>(SizeChanged)); }
        }

        /// <summary>
        /// Gets the command for when a notification is clicked
        /// </summary>
        public ICommand NotificationClickCommand
        {
            get { return _notificationClickCommand ?? (_notificationClickCommand = new RelayCommand<Button>(NotificationClick)); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { if(value == _isVisible) return; _isVisible = value; RaisePropertyChanged("IsVisible"); }
        }
        #endregion
        
        #region Private API
        /// <summary>
        /// Add notification to toast stack
        /// </summary>
        /// <param name="notification">Notification to add</param>
        public void AddNotification(Notification notification)
        {
            // Ids only increase, so each alert's Tag maps back to one entry when its panel
            // collapses.
            notification.Id = _notificationId++;

            if (Notifications.Count > 0)
            {
                // With a stack already shown, only the first alert's text is replaced; the new
                // alert object is not added, though it still used up an Id.
                Notifications[0].Message = notification.Message;
            }
            else
            {
                Notifications.Add(notification);
            }

            // IsVisible guards the window so repeated alerts while it is shown do not create it
            // again.
            if (Notifications.Count > 0 && !IsVisible)
            {
                ShowNotifications();
                IsVisible = true;
            }
        }
        
        /// <summary>
        /// Creates the notifications window if it does not exist yet.
        /// </summary>
        private void ShowNotifications()
        {
            // Reuses an open window; a new one is owned by the main window and bound to this view
            // model.
            if (_notificationsView == null)
            {
                _notificationsView = new NotificationsView();
                _notificationsView.Owner = Application.Current.MainWindow;
                _notificationsView.DataContext = this;
                // A window the user closes takes its notifications with it, so the next
                // notification shows the window again (CloseNotificationsWindow clears IsVisible
                // before it closes the window).
                _notificationsView.Closed += (sender, e) =>
                {
                    if (!IsVisible) return;
                    IsVisible = false;
                    Notifications.Clear();
                    _notificationsView = null;
                };
                _notificationsView.Show();
            }
        }

        /// <summary>
        /// closes notifications window
        /// </summary>
        private void CloseNotificationsWindow()
        {
            if(_notificationsView != null)
            {
                _notificationsView.Close();
                // Clearing DataContext after Close drops the window's bindings to this view model,
                // so the closed window no longer reacts to its changes.
                _notificationsView.DataContext = null;
                _notificationsView = null;
            }
        }

        /// <summary>
        /// Removes a notification from the toast stack
        /// </summary>
        /// <param name="notification">Notification to remove</param>
        public void RemoveNotification(Notification notification)
        {
            if (Notifications.Contains(notification))
            {
                Notifications.Remove(notification);
            }
            // Runs even when the alert was not in the stack, so an empty stack always hides and
            // closes the window.
            if (Notifications.Count < 1)
            {
                IsVisible = false;
                CloseNotificationsWindow();
            }
        }

        private void SizeChanged(SizeChangedEventArgs e)
        {
            // Any nonzero height means the panel is still shown or growing, so the alert stays.
            if (e.NewSize.Height != 0) return;
            var element = e.Source as Grid;

            // Only a panel collapsed to zero height reaches here; its Grid Tag must hold the alert
            // Id as text, and First throws if that Id is no longer in the stack.
            RemoveNotification(Notifications.First(n => n.Id == int.Parse(element.Tag.ToString())));
        }

        private void NotificationClick(Button a)
        {
            // Raises the button's own Click before the log window is opened.
            a.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            // Open notification log window
            SimpleIoc.Default.GetInstance<MainWindowViewModel>().OpenServerLogWindowCommand.Execute(Application.Current.MainWindow);
        }
        #endregion
    }
}
