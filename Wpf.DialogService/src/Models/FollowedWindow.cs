using System.Windows;
using Wpf.DialogService.Abstract;

namespace Wpf.DialogService.Models
{
    /// <summary>
    /// A window that follows its owner: when the owner moves, it moves by the same distance.
    /// </summary>
    public class FollowedWindow : Window, IModelessDialog
    {
        private Window _followedOwner;
        private Point _ownerPosition;

        /// <inheritdoc />
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);

            _followedOwner = Owner;
            if (_followedOwner != null)
            {
                _ownerPosition = new Point(_followedOwner.Left, _followedOwner.Top);
                _followedOwner.LocationChanged += OwnerLocationChanged;
            }
        }

        /// <inheritdoc />
        protected override void OnClosed(System.EventArgs e)
        {
            if (_followedOwner != null)
            {
                _followedOwner.LocationChanged -= OwnerLocationChanged;
            }

            base.OnClosed(e);
        }

        private void OwnerLocationChanged(object sender, System.EventArgs e)
        {
            Left += _followedOwner.Left - _ownerPosition.X;
            Top += _followedOwner.Top - _ownerPosition.Y;
            _ownerPosition = new Point(_followedOwner.Left, _followedOwner.Top);
        }
    }
}
