/*
 * Keeps each tab and axis color as a pair of properties, a hex string and a Color, that stay in
 * sync with each other. Setting the string parses it and, if the parse succeeds, pushes the result
 * into the Color. Setting the Color formats it back to text through colorConverter and calls
 * OnColorChanged. The two setters call each other, and their equality checks end that loop. The
 * window load and close handlers turn clientVisualState.ControlInput on and off.
 */
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        public string AxisReadonlyFontColorHex
        {
            get { return axisReadonlyFontColorHex; }
            set
            {
                // This early return is what ends the loop with the Color setter: when the Color
                // setter writes back the same text, nothing further runs.
                if (axisReadonlyFontColorHex == value)
                {
                    return;
                }

                // The text is stored before parsing, so text that doesn't parse stays in the field
                // and is still announced, while AxisReadonlyFontColor keeps its last good value.
                axisReadonlyFontColorHex = value;

                Color colorFromHex = new Color();
                // On success this calls the Color setter, which may write the converter's own
                // formatting of the color back into this property. If that text differs from what
                // was typed, the field ends up holding the converter's form.
                if (TryParseColor(value, out colorFromHex))
                {
                    AxisReadonlyFontColor = colorFromHex;
                }

                // This notification fires after the nested Color and hex notifications, because
                // the Color setter has already finished by this point.
                RaisePropertyChanged("AxisReadonlyFontColorHex");
            }
        }

        public Color AxisReadonlyFontColor
        {
            get { return axisReadonlyFontColor; }
            set
            {
                // Color is a struct compared by value, so this check stops a repeated value from
                // running the converter, OnColorChanged and both notifications again.
                if (axisReadonlyFontColor.Equals(value))
                {
                    return;
                }

                axisReadonlyFontColor = value;

                // Goes through the hex setter rather than the field, so the text stays in sync and
                // its change is announced. Parsing that text back gives an equal Color, so this
                // setter returns at its check.
                AxisReadonlyFontColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("AxisReadonlyFontColor");
                RaisePropertyChanged("AxisReadonlyFontColor");
            }
        }


        public string TabControlHeaderMouseOverColorHex
        {
            get { return tabControlHeaderMouseOverColorHex; }
            set
            {
                if (tabControlHeaderMouseOverColorHex == value)
                {
                    return;
                }

                tabControlHeaderMouseOverColorHex = value;

                Color colorFromHex = new Color();
                // Works the same way as the axis pair: text is kept even when the parse fails, and
                // a parsed value flows on to TabControlHeaderMouseOverColor.
                if (TryParseColor(value, out colorFromHex))
                {
                    TabControlHeaderMouseOverColor = colorFromHex;
                }

                RaisePropertyChanged("TabControlHeaderMouseOverColorHex");
            }
        }

        public Color TabControlHeaderMouseOverColor
        {
            get { return tabControlHeaderMouseOverColor; }
            set
            {
                if (tabControlHeaderMouseOverColor.Equals(value))
                {
                    return;
                }

                tabControlHeaderMouseOverColor = value;

                TabControlHeaderMouseOverColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("TabControlHeaderMouseOverColor");
                RaisePropertyChanged("TabControlHeaderMouseOverColor");
            }
        }


        public string TabControlHeaderColorHex
        {
            get { return tabControlHeaderColorHex; }
            set
            {
                if (tabControlHeaderColorHex == value)
                {
                    return;
                }
                
                tabControlHeaderColorHex = value;

                Color colorFromHex = new Color();
                if (TryParseColor(value, out colorFromHex))
                {
                    TabControlHeaderColor = colorFromHex;
                }

                RaisePropertyChanged("TabControlHeaderColorHex");
            }
        }

        public Color TabControlHeaderColor
        {
            get { return tabControlHeaderColor; }
            set
            {
                if (tabControlHeaderColor.Equals(value))
                {
                    return;
                }

                tabControlHeaderColor = value;

                // OnColorChanged runs only after both the Color and its hex text have been
                // updated, so anything it does sees the two in sync.
                TabControlHeaderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("TabControlHeaderColor");
                RaisePropertyChanged("TabControlHeaderColor");
            }
        }


        public string TabBorderColorHex
        {
            get { return tabBorderColorHex; }
            set
            {
                if (tabBorderColorHex == value)
                {
                    return;
                }

                tabBorderColorHex = value;

                Color colorFromHex = new Color();
                if (TryParseColor(value, out colorFromHex))
                {
                    TabBorderColor = colorFromHex;
                }

                RaisePropertyChanged("TabBorderColorHex");
            }
        }

        public Color TabBorderColor
        {
            get { return tabBorderColor; }
            set
            {
                if (tabBorderColor.Equals(value))
                {
                    return;
                }

                tabBorderColor = value;

                TabBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("TabBorderColor");
                RaisePropertyChanged("TabBorderColor");
            }
        }


        /// <summary>
        /// The command setters are private, so the commands can be assigned only from inside this
        /// class.
        /// </summary>
        public ICommand WindowLoadedCommand
        {
            get { return windowLoadedCommand; }
            private set { windowLoadedCommand = value; }
        }

        public ICommand WindowClosingCommand
        {
            get { return windowClosingCommand; }
            private set { windowClosingCommand = value; }
        }

        public ICommand SaveColorsToFileCommand
        {
            get { return saveColorsToFileCommand; }
            private set { saveColorsToFileCommand = value; }
        }

        public ICommand LoadColorsFromFileCommand
        {
            get { return loadColorsFromFileCommand; }
            private set { loadColorsFromFileCommand = value; }
        }

        private void PerformWindowLoaded(RoutedEventArgs routedEventArgs)
        {
            // Input control is turned on when the window finishes loading and turned off again in
            // PerformWindowClosing. The event arguments are not used.
            clientVisualState.ControlInput = true;
        }

        private void PerformWindowClosing()
        {
            // Reverses the flag set when the window loaded.
            clientVisualState.ControlInput = false;
        }
    }
}
