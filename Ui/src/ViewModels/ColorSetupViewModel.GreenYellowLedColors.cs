/*
 * Keeps paired hex-text and Color properties for the green and yellow LED fill, border and
 * off-state colors and the green glow color in step. Setting a hex text stores it as typed and,
 * when TryParseColor accepts it, passes the parsed Color to the matching Color property. That
 * Color setter converts the color back to text and writes it into the hex property, calls
 * OnColorChanged, then raises change notification. The equality guards on both sides end this
 * round trip after at most one extra pass. Text that fails to parse is kept and shown, while the
 * Color keeps its last parsed value.
 */
using System.Windows.Media;
using GalaSoft.MvvmLight;
using System.Runtime.CompilerServices;
using static ProtectionRuntime.HiddenStrings;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        public string LedGreenColorHex
        {
            get
            {
                return ledGreenColorHex;
            }
            set
            {
                // The inequality check is what ends the round trip with the Color setter: when the
                // converted text written back equals the stored text, this setter does nothing
                // further.
                if (value != ledGreenColorHex)
                {
                    ledGreenColorHex = value;
                    Color NewLedGreenColor = default;

                    // If parsing fails, LedGreenColor stays unchanged, so the text and the color
                    // can disagree until parseable text arrives. If parsing succeeds with a new
                    // Color, the Color setter calls back into this setter with its converted text,
                    // which replaces the typed text before control returns here.
                    if (TryParseColor(value, out NewLedGreenColor))
                        LedGreenColor = NewLedGreenColor;

                    // This runs after any nested update. For example, if typed text X converts
                    // back to a different text Y, the hex name is raised once by the nested call
                    // for Y, then the color name, then the hex name again here.
                    RaisePropertyChanged(DecryptString(118186));
                }
            }
        }

        public Color LedGreenColor
        {
            get
            {
                return ledGreenColor;
            }
            set
            {
                // Assigning an equal Color returns without touching the hex text or notifying,
                // which stops the recursion started from the hex setter.
                if (value != ledGreenColor)
                {
                    ledGreenColor = value;
                    // Re-enters the hex setter with the converted text. That setter parses it
                    // again, gets a Color equal to the field already assigned above, and so does
                    // not call back here.
                    LedGreenColorHex = (string)colorConverter.ConvertTo(value, typeof(string));
                    // OnColorChanged and RaisePropertyChanged receive the same DecryptString
                    // identifier, so both get the same name, and OnColorChanged runs before the
                    // binding notification.
                    OnColorChanged(DecryptString(118222));
                    RaisePropertyChanged(DecryptString(118222));
                }
            }
        }

        public string LedGreenBorderColorHex
        {
            get
            {
                return ledGreenBorderColorHex;
            }
            set
            {
                if (value != ledGreenBorderColorHex)
                {
                    ledGreenBorderColorHex = value;
                    Color NewLedGreenBorderColor = default;

                    // Only parseable text reaches LedGreenBorderColor, and the stored border hex
                    // text is updated either way.
                    if (TryParseColor(value, out NewLedGreenBorderColor))
                        LedGreenBorderColor = NewLedGreenBorderColor;

                    RaisePropertyChanged(DecryptString(118252));
                }
            }
        }

        public Color LedGreenBorderColor
        {
            get
            {
                return ledGreenBorderColor;
            }
            set
            {
                if (value != ledGreenBorderColor)
                {
                    ledGreenBorderColor = value;
                    LedGreenBorderColorHex = (string)colorConverter.ConvertTo(value, typeof(string));
                    // Same order as the other Color setters: the hex text is updated first, then
                    // OnColorChanged, then the notification.
                    OnColorChanged(DecryptString(118300));
                    RaisePropertyChanged(DecryptString(118300));
                }
            }
        }

        public string LedGreenOffColorHex
        {
            get
            {
                return ledGreenOffColorHex;
            }
            set
            {
                if (value != ledGreenOffColorHex)
                {
                    ledGreenOffColorHex = value;
                    Color NewLedGreenOffColor = default;

                    if (TryParseColor(value, out NewLedGreenOffColor))
                        LedGreenOffColor = NewLedGreenOffColor;

                    RaisePropertyChanged(DecryptString(118342));
                }
            }
        }

        public Color LedGreenOffColor
        {
            get
            {
                return ledGreenOffColor;
            }
            set
            {
                // Early-return form of the same guard the other Color setters use, with the same
                // effect.
                if (value == ledGreenOffColor)
                    return;

                ledGreenOffColor = value;
                LedGreenOffColorHex = (string)colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(DecryptString(118384));
                RaisePropertyChanged(DecryptString(118384));
            }
        }

        public string GreenGlowEffectColorHex
        {
            get
            {
                return greenGlowEffectColorHex;
            }
            set
            {
                if (value != greenGlowEffectColorHex)
                {
                    greenGlowEffectColorHex = value;
                    Color NewGreenGlowEffectColor = default;

                    // A failed parse leaves GreenGlowEffectColor as it was, while the glow hex
                    // text keeps the unparsed value.
                    if (TryParseColor(value, out NewGreenGlowEffectColor))
                        GreenGlowEffectColor = NewGreenGlowEffectColor;

                    RaisePropertyChanged(DecryptString(118420));
                }
            }
        }

        public Color GreenGlowEffectColor
        {
            get
            {
                return greenGlowEffectColor;
            }
            set
            {
                if (value != greenGlowEffectColor)
                {
                    greenGlowEffectColor = value;
                    GreenGlowEffectColorHex = (string)colorConverter.ConvertTo(value, typeof(string));
                    OnColorChanged(DecryptString(118470));
                    RaisePropertyChanged(DecryptString(118470));
                }
            }
        }

        public string LedYellowColorHex
        {
            get
            {
                return ledYellowColorHex;
            }
            set
            {
                if (value != ledYellowColorHex)
                {
                    ledYellowColorHex = value;
                    Color NewLedYellowColor = default;

                    // On success, LedYellowColor may write its own converted text back into this
                    // property before the notification below.
                    if (TryParseColor(value, out NewLedYellowColor))
                        LedYellowColor = NewLedYellowColor;

                    RaisePropertyChanged(DecryptString(118514));
                }
            }
        }

        public Color LedYellowColor
        {
            get
            {
                return ledYellowColor;
            }
            set
            {
                if (value != ledYellowColor)
                {
                    // The field must be assigned before the hex text is written back, so the
                    // nested hex setter's parse matches it and the recursion stops.
                    ledYellowColor = value;
                    LedYellowColorHex = (string)colorConverter.ConvertTo(value, typeof(string));
                    OnColorChanged(DecryptString(118552));
                    RaisePropertyChanged(DecryptString(118552));
                }
            }
        }

        public string LedYellowOffColorHex
        {
            get
            {
                return ledYellowOffColorHex;
            }
            set
            {
                if (value != ledYellowOffColorHex)
                {
                    ledYellowOffColorHex = value;
                    Color NewLedYellowOffColor = default;

                    // Braced form of the same conditional. On success the change goes through
                    // LedYellowOffColor, which writes its converted text back here.
                    if (TryParseColor(value, out NewLedYellowOffColor))
                    {
                        LedYellowOffColor = NewLedYellowOffColor;
                    }
                    RaisePropertyChanged(DecryptString(118584));
                }
            }
        }

        public Color LedYellowOffColor
        {
            get
            {
                return ledYellowOffColor;
            }
            set
            {
                if (value != ledYellowOffColor)
                {
                    ledYellowOffColor = value;
                    LedYellowOffColorHex = (string)colorConverter.ConvertTo(value, typeof(string));
                    OnColorChanged(DecryptString(118628));
                    RaisePropertyChanged(DecryptString(118628));
                }
            }
        }

        public string LedYellowBorderColorHex
        {
            get
            {
                return ledYellowBorderColorHex;
            }
            set
            {
                if (value != ledYellowBorderColorHex)
                {
                    ledYellowBorderColorHex = value;
                    Color NewLedYellowBorderColor = default;

                    // As in the other hex setters, only parseable text reaches
                    // LedYellowBorderColor, and the stored hex text is updated either way.
                    if (TryParseColor(value, out NewLedYellowBorderColor))
                        LedYellowBorderColor = NewLedYellowBorderColor;

                    RaisePropertyChanged(DecryptString(118666));
                }
            }
        }
    }
}
