using System.ComponentModel;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;

namespace Plugins.Pendant.ViewModels
{
    /// <summary>
    /// New profile dialog: the name, and the profile to copy. The list is the one of the main
    /// window, so position 0 is its "no profile" entry, which means "start from the defaults".
    /// </summary>
    public class AddNewProfileViewModel : ViewModelBase
    {
        private string _profileName;

        public string ProfileName
        {
            get { return _profileName; }
            set { Set(() => ProfileName, ref _profileName, value); }
        }

        public ICollectionView AvailableProfilesView { get; }

        public AddNewProfileViewModel()
        {
            if (IsInDesignMode) return;

            AvailableProfilesView = new CollectionViewSource
            {
                Source = SimpleIoc.Default.GetInstance<PendantMainViewModel>().AvailableProfiles
            }.View;
            AvailableProfilesView.MoveCurrentToFirst();
        }
    }
}
