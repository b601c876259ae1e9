// Stand-in for ColorPickerLib's ColorPicker (the library is not served by any registry here): a
// swatch button that opens a palette of the named colours, beside a ColorTextBox for typed values.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace ColorPickerLib.Controls
{
    /// <summary>
    /// Lets the user pick a colour from a palette or type it.
    /// </summary>
    [TemplatePart(Name = SwatchPartName, Type = typeof(Border))]
    [TemplatePart(Name = PopupPartName, Type = typeof(System.Windows.Controls.Primitives.Popup))]
    [TemplatePart(Name = PalettePartName, Type = typeof(ListBox))]
    public class ColorPicker : Control
    {
        private const string SwatchPartName = "PART_Swatch";
        private const string PopupPartName = "PART_Popup";
        private const string PalettePartName = "PART_Palette";

        /// <summary>
        /// Identifies the <see cref="SelectedColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        /// <summary>
        /// The named colours of <see cref="Colors"/>, offered in the palette.
        /// </summary>
        private static readonly Color[] PaletteColors = typeof(Colors)
            .GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Select(property => (Color)property.GetValue(null, null))
            .Distinct()
            .ToArray();

        private Border swatch;
        private System.Windows.Controls.Primitives.Popup popup;
        private ListBox palette;

        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        /// <summary>
        /// Gets or sets the chosen colour.
        /// </summary>
        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            if (palette != null)
            {
                palette.SelectionChanged -= OnPaletteSelectionChanged;
            }

            base.OnApplyTemplate();
            swatch = GetTemplateChild(SwatchPartName) as Border;
            popup = GetTemplateChild(PopupPartName) as System.Windows.Controls.Primitives.Popup;
            palette = GetTemplateChild(PalettePartName) as ListBox;

            if (palette != null)
            {
                palette.ItemsSource = PaletteColors;
                palette.SelectionChanged += OnPaletteSelectionChanged;
            }

            UpdateSwatch();
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ColorPicker)d).UpdateSwatch();
        }

        private void UpdateSwatch()
        {
            if (swatch != null)
            {
                swatch.Background = new SolidColorBrush(SelectedColor);
            }
        }

        /// <summary>
        /// A palette click sets the colour and closes the palette. The selection is cleared again,
        /// so the same colour can be picked twice in a row.
        /// </summary>
        private void OnPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(palette.SelectedItem is Color color))
            {
                return;
            }

            SelectedColor = color;
            palette.SelectedIndex = -1;

            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }
    }
}
