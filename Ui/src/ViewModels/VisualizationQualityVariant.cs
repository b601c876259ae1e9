using GalaSoft.MvvmLight;
using VisualizationControl;

namespace Ui.ViewModels
{
    /// <summary>
    /// A visualization quality offered in the settings, with its display text.
    /// </summary>
    public class VisualizationQualityVariant : ObservableObject
    {
        private string _friendlyName;

        public string FriendlyName
        {
            get => _friendlyName;
            set => Set(() => FriendlyName, ref _friendlyName, value);
        }

        public VisualizationUserControl.VisualizationQuality VisualizationQuality { get; set; }
    }
}
