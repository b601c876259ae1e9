namespace Plugins.Pendant.Models {
    /// <summary>
    /// A range of values. Both bounds can be changed in place, so a pair kept in a table follows
    /// the limits reported by the host.
    /// </summary>
    public class MinMaxPair {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }

        public MinMaxPair() {}

        public MinMaxPair(double minValue, double maxValue) {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }
}
