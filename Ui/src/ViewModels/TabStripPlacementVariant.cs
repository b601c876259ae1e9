using GalaSoft.MvvmLight;
using Ui.Enumerations;

namespace Ui.ViewModels
{
    /// <summary>
    /// A tab strip placement offered in the settings, with its display text.
    /// </summary>
    public class TabStripPlacementVariant : ObservableObject
    {
        private string _value;

        public TabStripPlacementVariant(TabStripPlacement key, string value)
        {
            Key = key;
            _value = value;
        }

        public TabStripPlacement Key { get; }

        public string Value
        {
            get => _value;
            set => Set(() => Value, ref _value, value);
        }
    }
}
