/*
 * Keeps several LED, glow and slider-line colours in sync between a Color property and a
 * hex-string property for each one, so either can be edited. Setting a Color stores it, writes the
 * colorConverter's string form into the paired hex property, calls OnColorChanged with the Color
 * property's name, and raises change notification. Setting a hex string stores it and, only when
 * TryParseColor succeeds, pushes the parsed Color through the Color setter. The two setters call
 * each other, and the early-return equality checks are what end that mutual recursion.
 */
using System.Windows.Media;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        /// <summary>
        /// Edits to this colour reach LedYellowBorderColorHex through the converter and reach the
        /// rest of the view model through OnColorChanged.
        /// </summary>
        public Color LedYellowBorderColor
        {
            get
            {
                return this.ledYellowBorderColor;
            }
            set
            {
                // Equal values return before any notification or OnColorChanged call, so
                // reassigning the current colour is silent.
                if (this.ledYellowBorderColor == value)
                {
                    return;
                }

                // The field must be set before the hex property is updated: the hex setter parses
                // the string back and calls this setter, which then sees an equal value and
                // returns instead of recursing without end.
                this.ledYellowBorderColor = value;
                // The hex text shown is whatever the converter produces, so it can differ in form
                // from text the user typed.
                this.LedYellowBorderColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                // OnColorChanged runs only after the hex field already matches the new colour.
                this.OnColorChanged("LedYellowBorderColor");
                base.RaisePropertyChanged("LedYellowBorderColor");
            }
        }

        /// <summary>
        /// Typed text is stored even when it does not parse, so the field can hold invalid input
        /// while YellowGlowEffectColor keeps its last valid value.
        /// </summary>
        public string YellowGlowEffectColorHex
        {
            get
            {
                return this.yellowGlowEffectColorHex;
            }
            set
            {
                Color yellowGlowEffectColor;
                if (this.yellowGlowEffectColorHex == value)
                {
                    return;
                }

                this.yellowGlowEffectColorHex = value;
                // When parsing fails, only YellowGlowEffectColorHex is notified and OnColorChanged
                // is not called.
                if (ColorSetupViewModel.TryParseColor(value, out yellowGlowEffectColor))
                {
                    // If the parsed colour differs, the Color setter writes the converter's string
                    // back into this property before this call finishes, so typed text is replaced
                    // by the converted form. The nested call then parses that text to the same
                    // colour and stops.
                    this.YellowGlowEffectColor = yellowGlowEffectColor;
                }

                // After a successful edit this notification can fire twice: once from the nested
                // call with the converted text, then again here.
                base.RaisePropertyChanged("YellowGlowEffectColorHex");
            }
        }

        public Color YellowGlowEffectColor
        {
            get
            {
                return this.yellowGlowEffectColor;
            }
            set
            {
                if (this.yellowGlowEffectColor == value)
                {
                    return;
                }

                this.yellowGlowEffectColor = value;
                // This writes the hex field through its setter. That setter parses the text and
                // calls back into this setter, which returns at the equality check because the
                // field was already assigned.
                this.YellowGlowEffectColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                this.OnColorChanged("YellowGlowEffectColor");
                base.RaisePropertyChanged("YellowGlowEffectColor");
            }
        }

        /// <summary>
        /// Behaves like YellowGlowEffectColorHex: unparsable text is kept, and parsable text is
        /// replaced by the converter's form of the resulting LedRedColor.
        /// </summary>
        public string LedRedColorHex
        {
            get
            {
                return this.ledRedColorHex;
            }
            set
            {
                Color ledRedColor;
                if (this.ledRedColorHex == value)
                {
                    return;
                }

                this.ledRedColorHex = value;
                if (ColorSetupViewModel.TryParseColor(value, out ledRedColor))
                {
                    this.LedRedColor = ledRedColor;
                }

                base.RaisePropertyChanged("LedRedColorHex");
            }
        }

        public Color LedRedColor
        {
            get
            {
                return this.ledRedColor;
            }
            set
            {
                if (this.ledRedColor == value)
                {
                    return;
                }

                // The field is assigned before the hex update for the same reason as above, so the
                // round trip through LedRedColorHex ends.
                this.ledRedColor = value;
                this.LedRedColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                this.OnColorChanged("LedRedColor");
                base.RaisePropertyChanged("LedRedColor");
            }
        }

        /// <summary>
        /// An unchanged colour parsed from new text does not reach LedRedBorderColor's body, so
        /// only this property is notified.
        /// </summary>
        public string LedRedBorderColorHex
        {
            get
            {
                return this.ledRedBorderColorHex;
            }
            set
            {
                Color ledRedBorderColor;
                if (this.ledRedBorderColorHex == value)
                {
                    return;
                }

                this.ledRedBorderColorHex = value;
                if (ColorSetupViewModel.TryParseColor(value, out ledRedBorderColor))
                {
                    this.LedRedBorderColor = ledRedBorderColor;
                }

                base.RaisePropertyChanged("LedRedBorderColorHex");
            }
        }

        public Color LedRedBorderColor
        {
            get
            {
                return this.ledRedBorderColor;
            }
            set
            {
                if (this.ledRedBorderColor == value)
                {
                    return;
                }

                // The converter cast assumes ConvertTo returns a string for a Color.
                this.ledRedBorderColor = value;
                this.LedRedBorderColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                this.OnColorChanged("LedRedBorderColor");
                base.RaisePropertyChanged("LedRedBorderColor");
            }
        }

        /// <summary>
        /// LedRedOffColorHex and LedRedOffColor form the same two-way pair, guarded by the same
        /// equality checks.
        /// </summary>
        public string LedRedOffColorHex
        {
            get
            {
                return this.ledRedOffColorHex;
            }
            set
            {
                Color ledRedOffColor;
                if (this.ledRedOffColorHex == value)
                {
                    return;
                }

                this.ledRedOffColorHex = value;
                if (ColorSetupViewModel.TryParseColor(value, out ledRedOffColor))
                {
                    this.LedRedOffColor = ledRedOffColor;
                }

                base.RaisePropertyChanged("LedRedOffColorHex");
            }
        }

        public Color LedRedOffColor
        {
            get
            {
                return this.ledRedOffColor;
            }
            set
            {
                if (this.ledRedOffColor == value)
                {
                    return;
                }

                this.ledRedOffColor = value;
                this.LedRedOffColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                // Callers that handle OnColorChanged see the property name "LedRedOffColor", not
                // the hex property's name.
                this.OnColorChanged("LedRedOffColor");
                base.RaisePropertyChanged("LedRedOffColor");
            }
        }

        /// <summary>
        /// Parse failure leaves RedGlowEffectColor untouched and skips OnColorChanged.
        /// </summary>
        public string RedGlowEffectColorHex
        {
            get
            {
                return this.redGlowEffectColorHex;
            }
            set
            {
                Color redGlowEffectColor;
                if (this.redGlowEffectColorHex == value)
                {
                    return;
                }

                this.redGlowEffectColorHex = value;
                if (ColorSetupViewModel.TryParseColor(value, out redGlowEffectColor))
                {
                    this.RedGlowEffectColor = redGlowEffectColor;
                }

                base.RaisePropertyChanged("RedGlowEffectColorHex");
            }
        }

        public Color RedGlowEffectColor
        {
            get
            {
                return this.redGlowEffectColor;
            }
            set
            {
                if (this.redGlowEffectColor == value)
                {
                    return;
                }

                this.redGlowEffectColor = value;
                // If the converter output parses to a different Color than the one assigned, the
                // guards would no longer end the recursion, so that round trip must be exact.
                this.RedGlowEffectColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                this.OnColorChanged("RedGlowEffectColor");
                base.RaisePropertyChanged("RedGlowEffectColor");
            }
        }

        /// <summary>
        /// Works like the other hex properties: valid text drives SliderLineColor and is then
        /// replaced by the converted string.
        /// </summary>
        public string SliderLineColorHex
        {
            get
            {
                return this.sliderLineColorHex;
            }
            set
            {
                Color sliderLineColor;
                if (this.sliderLineColorHex == value)
                {
                    return;
                }

                this.sliderLineColorHex = value;
                if (ColorSetupViewModel.TryParseColor(value, out sliderLineColor))
                {
                    this.SliderLineColor = sliderLineColor;
                }

                base.RaisePropertyChanged("SliderLineColorHex");
            }
        }

        public Color SliderLineColor
        {
            get
            {
                return this.sliderLineColor;
            }
            set
            {
                if (this.sliderLineColor == value)
                {
                    return;
                }

                // The field is set before the hex update, which stops the SliderLineColorHex round
                // trip from recursing back here.
                this.sliderLineColor = value;
                this.SliderLineColorHex = (string)this.colorConverter.ConvertTo(value, typeof(string));
                this.OnColorChanged("SliderLineColor");
                base.RaisePropertyChanged("SliderLineColor");
            }
        }
    }
}
