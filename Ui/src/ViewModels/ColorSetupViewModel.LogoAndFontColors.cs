/*
 * Keeps seven color settings of the color setup view model, each as a pair: a text property an
 * editor can bind to and a Color property. Setting the text stores it as typed and, when
 * TryParseColor accepts it, pushes the parsed color into the Color property. Setting a Color
 * writes the converter's string form back into the text property, then calls OnColorChanged and
 * raises its own change notification. The two setters call each other, and their equality checks
 * end that loop after one round trip. Text that does not parse is kept while the Color keeps its
 * previous value, so a pair can disagree until valid text arrives.
 */
namespace Ui.ViewModels
{
    using System.Windows.Media;

    public partial class ColorSetupViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Text form of the logo background color; each later text property repeats these steps for
        /// its own Color property.
        /// </summary>
        public string LogoBackgroundColorHex
        {
            get
            {
                return this.logoBackgroundColorHex;
            }

            set
            {
                // A repeated write of the same string stops here, which also stops the round trip
                // when the Color setter writes back exactly what was typed.
                if (!Equals(this.logoBackgroundColorHex, value))
                {
                    // Stored before parsing so that, if the Color setter writes a converted string
                    // back, this assignment does not overwrite it afterwards; the final text is
                    // the converter's form, not necessarily what was typed.
                    this.logoBackgroundColorHex = value;

                    Color tempColor = default(Color);
                    // On a failed parse only the text changes: LogoBackgroundColor keeps its old
                    // value and OnColorChanged is not called.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.LogoBackgroundColor = tempColor;
                    }

                    // When parsing succeeded and the converted string differs from the typed one,
                    // this notification fires a second time, after the one raised inside the round
                    // trip.
                    this.RaisePropertyChanged(nameof(this.LogoBackgroundColorHex));
                }
            }
        }

        /// <summary>
        /// Color form of the logo background; each later Color property repeats these steps for its
        /// own text property.
        /// </summary>
        public Color LogoBackgroundColor
        {
            get
            {
                return this.logoBackgroundColor;
            }

            set
            {
                // Ends the round trip: when the text setter re-parses the converted string and
                // gets this same color back, nothing further happens here.
                if (this.logoBackgroundColor != value)
                {
                    this.logoBackgroundColor = value;

                    // Re-enters the text setter, so the text field and its notification are
                    // updated before OnColorChanged runs and handlers see both values matching.
                    this.LogoBackgroundColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.LogoBackgroundColor));

                    // Raised last, after the text notification and OnColorChanged.
                    this.RaisePropertyChanged(nameof(this.LogoBackgroundColor));
                }
            }
        }

        public string LogoFontColorHex
        {
            get
            {
                return this.logoFontColorHex;
            }

            set
            {
                if (!Equals(this.logoFontColorHex, value))
                {
                    this.logoFontColorHex = value;

                    Color tempColor = default(Color);
                    // A string that does not parse still replaces the stored text, leaving
                    // LogoFontColor unchanged.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.LogoFontColor = tempColor;
                    }

                    this.RaisePropertyChanged(nameof(this.LogoFontColorHex));
                }
            }
        }

        public Color LogoFontColor
        {
            get
            {
                return this.logoFontColor;
            }

            set
            {
                if (this.logoFontColor != value)
                {
                    this.logoFontColor = value;

                    // Same write-back as the logo background; the text setter's guard returns at
                    // once when the string is unchanged.
                    this.LogoFontColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.LogoFontColor));

                    this.RaisePropertyChanged(nameof(this.LogoFontColor));
                }
            }
        }

        public string LogoPolylineColorHex
        {
            get
            {
                return this.logoPolylineColorHex;
            }

            set
            {
                if (!Equals(this.logoPolylineColorHex, value))
                {
                    this.logoPolylineColorHex = value;

                    Color tempColor = default(Color);
                    // Only a successful parse reaches LogoPolylineColor and thus OnColorChanged.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.LogoPolylineColor = tempColor;
                    }

                    this.RaisePropertyChanged(nameof(this.LogoPolylineColorHex));
                }
            }
        }

        public Color LogoPolylineColor
        {
            get
            {
                return this.logoPolylineColor;
            }

            set
            {
                if (this.logoPolylineColor != value)
                {
                    this.logoPolylineColor = value;

                    // Normalizes LogoPolylineColorHex to the converter's string form.
                    this.LogoPolylineColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.LogoPolylineColor));

                    this.RaisePropertyChanged(nameof(this.LogoPolylineColor));
                }
            }
        }

        public string FontColorHex
        {
            get
            {
                return this.fontColorHex;
            }

            set
            {
                if (!Equals(this.fontColorHex, value))
                {
                    this.fontColorHex = value;

                    Color tempColor = default(Color);
                    // Parses the new text; on success FontColor is set and its write-back replaces
                    // this text with the converted form.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.FontColor = tempColor;
                    }

                    this.RaisePropertyChanged(nameof(this.FontColorHex));
                }
            }
        }

        public Color FontColor
        {
            get
            {
                return this.fontColor;
            }

            set
            {
                // Equals plays the same role as the != tests in the logo setters, ending the round
                // trip when the color is unchanged.
                if (!this.fontColor.Equals(value))
                {
                    this.fontColor = value;

                    this.FontColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.FontColor));

                    this.RaisePropertyChanged(nameof(this.FontColor));
                }
            }
        }

        public string DisabledFontColorHex
        {
            get
            {
                return this.disabledFontColorHex;
            }

            set
            {
                if (!Equals(this.disabledFontColorHex, value))
                {
                    this.disabledFontColorHex = value;

                    Color tempColor = default(Color);
                    // Only a successful parse updates DisabledFontColor; otherwise the two values
                    // disagree until valid text is entered.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.DisabledFontColor = tempColor;
                    }

                    this.RaisePropertyChanged(nameof(this.DisabledFontColorHex));
                }
            }
        }

        public Color DisabledFontColor
        {
            get
            {
                return this.disabledFontColor;
            }

            set
            {
                if (!this.disabledFontColor.Equals(value))
                {
                    this.disabledFontColor = value;

                    // Writes the converted string first so handlers of OnColorChanged read
                    // matching text.
                    this.DisabledFontColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.DisabledFontColor));

                    this.RaisePropertyChanged(nameof(this.DisabledFontColor));
                }
            }
        }

        public string AxisFontColorHex
        {
            get
            {
                return this.axisFontColorHex;
            }

            set
            {
                if (!Equals(this.axisFontColorHex, value))
                {
                    this.axisFontColorHex = value;

                    Color tempColor = default(Color);
                    // Parses the axis text; a failed parse leaves AxisFontColor and its
                    // notifications untouched.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.AxisFontColor = tempColor;
                    }

                    this.RaisePropertyChanged(nameof(this.AxisFontColorHex));
                }
            }
        }

        public Color AxisFontColor
        {
            get
            {
                return this.axisFontColor;
            }

            set
            {
                if (!this.axisFontColor.Equals(value))
                {
                    this.axisFontColor = value;

                    // Re-enters AxisFontColorHex, whose re-parse returns the same color and stops
                    // at the Equals check above.
                    this.AxisFontColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.AxisFontColor));

                    this.RaisePropertyChanged(nameof(this.AxisFontColor));
                }
            }
        }

        public string AxisDisabledFontColorHex
        {
            get
            {
                return this.axisDisabledFontColorHex;
            }

            set
            {
                if (!Equals(this.axisDisabledFontColorHex, value))
                {
                    this.axisDisabledFontColorHex = value;

                    Color tempColor = default(Color);
                    // Same parse step as the other text properties, for the disabled axis text.
                    if (TryParseColor(value, out tempColor))
                    {
                        this.AxisDisabledFontColor = tempColor;
                    }

                    this.RaisePropertyChanged(nameof(this.AxisDisabledFontColorHex));
                }
            }
        }

        public Color AxisDisabledFontColor
        {
            get
            {
                return this.axisDisabledFontColor;
            }

            set
            {
                if (!this.axisDisabledFontColor.Equals(value))
                {
                    this.axisDisabledFontColor = value;

                    // Last pair in the file; the write-back and notification order match every
                    // other Color setter here.
                    this.AxisDisabledFontColorHex = this.colorConverter.ConvertToString(value);
                    this.OnColorChanged(nameof(this.AxisDisabledFontColor));

                    this.RaisePropertyChanged(nameof(this.AxisDisabledFontColor));
                }
            }
        }
    }
}
