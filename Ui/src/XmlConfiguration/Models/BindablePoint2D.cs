using GalaSoft.MvvmLight;

namespace Ui.XmlConfiguration.Models
{
    /// <summary>
    /// A point whose coordinates can be bound and edited one by one.
    /// </summary>
    public class BindablePoint2D : ObservableObject
    {
        private double _x;
        private double _y;

        public double X
        {
            get => _x;
            set => Set(nameof(X), ref _x, value);
        }

        public double Y
        {
            get => _y;
            set => Set(nameof(Y), ref _y, value);
        }
    }
}
