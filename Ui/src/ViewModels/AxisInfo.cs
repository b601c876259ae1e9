using GalaSoft.MvvmLight;
using Shared.Models;
using Ui.Models;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    /// <summary>
    /// An axis of the settings editor with the motors mapped to it.
    /// </summary>
    public class AxisInfo : ObservableObject
    {
        private ConfigAxis _axis;

        public AxisInfo(ConfigAxis axis, RangeEnabledObservableCollection<MotorInfo> motors)
        {
            _axis = axis;
            MotorsArray = motors;
        }

        public ConfigAxis Axis
        {
            get => _axis;
            set => Set(() => Axis, ref _axis, value);
        }

        public RangeEnabledObservableCollection<MotorInfo> MotorsArray { get; }
    }
}
