/*
 * Observable pairing of a spindle mode with a display name and description. Each setter raises
 * PropertyChanged only when the new value differs.
 */
using GalaSoft.MvvmLight;
using Ui.XmlConfiguration.Enums;

namespace Ui.Models
{
    public class SpindleModeName : ObservableObject
    {
        private SpindleMode _mode;
        private string _name;
        private string _description;

        public string Name
        {
            get => _name;
            set => Set(() => Name, ref _name, value);
        }

        /// <summary>
        /// Notifications use the property name Desc, not the field name.
        /// </summary>
        public string Desc
        {
            get => _description;
            set => Set(() => Desc, ref _description, value);
        }

        public SpindleMode Mode
        {
            get => _mode;
            set => Set(() => Mode, ref _mode, value);
        }
    }
}
