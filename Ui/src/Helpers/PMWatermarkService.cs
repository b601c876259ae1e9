namespace Ui.Helpers
{
    using System.Windows;

    /// <summary>
    /// The watermark of a text box: the element shown in it while it is empty.
    /// </summary>
    public static class PMWatermarkService
    {
        /// <summary>
        /// The watermark element of a text box or auto-complete box.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark", typeof(object), typeof(PMWatermarkService), new FrameworkPropertyMetadata(null));

        public static object GetWatermark(DependencyObject d)
        {
            return d.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject d, object value)
        {
            d.SetValue(WatermarkProperty, value);
        }
    }
}
