/*
 * Keeps the disabled background and border colors of the on/off button (pressed and released), its
 * two icon colors, and the stop button's pressed background each available as both a hex string
 * and a Color. Every pair is tied together: setting the text parses it with TryParseColor and
 * forwards a parsed result to the Color property. Setting the Color writes the string from
 * colorConverter back into the text, calls OnColorChanged with the property's name and raises
 * change notifications. The equality check at the top of each setter is what stops the two setters
 * from calling each other forever.
 */
using GalaSoft.MvvmLight;
using System.Windows;
using System.Windows.Media;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        /// <summary>
        /// Text form of the pressed, disabled background color; this is the side a text box would
        /// bind to.
        /// </summary>
        public string BtnOnOffPressedDisabledBackgroundColorHex
        {
            get { return btnOnOffPressedDisabledBackgroundColorHex; }
            set
            {
                // Returning on an equal value ends the round trip: when the Color setter writes
                // back text that is already stored, the exchange stops here.
                if (btnOnOffPressedDisabledBackgroundColorHex == value)
                    return;
                // The raw text is stored before parsing, so text that does not parse is kept as
                // entered and the Color stays unchanged.
                btnOnOffPressedDisabledBackgroundColorHex = value;
                Color color = new Color();
                // Example: new text parses to a Color different from the current one. The Color
                // setter runs and writes colorConverter's string back into this property, which
                // may not match the typed text. If it differs, this setter runs again, parses it
                // to the same Color, and the Color setter returns early. This raise then fires
                // after that inner one, so listeners can be told of the hex change twice.
                if (TryParseColor(value, out color))
                    BtnOnOffPressedDisabledBackgroundColor = color;
                // Raised even when parsing failed, so bound views show the kept invalid text.
                RaisePropertyChanged(() => BtnOnOffPressedDisabledBackgroundColorHex);
            }
        }
        /// <summary>
        /// Color form of the same setting; Color is a struct, so the comparison below checks its
        /// channel values.
        /// </summary>
        public Color BtnOnOffPressedDisabledBackgroundColor
        {
            get { return btnOnOffPressedDisabledBackgroundColor; }
            set
            {
                if (btnOnOffPressedDisabledBackgroundColor == value)
                    return;
                btnOnOffPressedDisabledBackgroundColor = value;
                // Syncs the text side before notifying. That way, anything reacting to
                // OnColorChanged or to this change sees matching hex and Color values.
                BtnOnOffPressedDisabledBackgroundColorHex = colorConverter.ConvertToString(value);
                // The name is passed as a literal string, so renaming the property means changing
                // this text by hand as well.
                OnColorChanged("BtnOnOffPressedDisabledBackgroundColor");
                RaisePropertyChanged(() => BtnOnOffPressedDisabledBackgroundColor);
            }
        }
        /// <summary>
        /// Same text-to-Color pairing for the pressed, disabled border.
        /// </summary>
        public string BtnOnOffPressedDisabledBorderColorHex
        {
            get { return btnOnOffPressedDisabledBorderColorHex; }
            set
            {
                if (btnOnOffPressedDisabledBorderColorHex == value)
                    return;
                btnOnOffPressedDisabledBorderColorHex = value;
                Color color = new Color();
                if (TryParseColor(value, out color))
                    BtnOnOffPressedDisabledBorderColor = color;
                RaisePropertyChanged(() => BtnOnOffPressedDisabledBorderColorHex);
            }
        }
        public Color BtnOnOffPressedDisabledBorderColor
        {
            get { return btnOnOffPressedDisabledBorderColor; }
            set
            {
                if (btnOnOffPressedDisabledBorderColor == value)
                    return;
                btnOnOffPressedDisabledBorderColor = value;
                BtnOnOffPressedDisabledBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("BtnOnOffPressedDisabledBorderColor");
                RaisePropertyChanged(() => BtnOnOffPressedDisabledBorderColor);
            }
        }
        /// <summary>
        /// Released, disabled background text; it follows the same parse-and-forward steps as the
        /// pressed version.
        /// </summary>
        public string BtnOnOffReleasedDisabledBackgroundColorHex
        {
            get { return btnOnOffReleasedDisabledBackgroundColorHex; }
            set
            {
                if (btnOnOffReleasedDisabledBackgroundColorHex == value)
                    return;
                btnOnOffReleasedDisabledBackgroundColorHex = value;
                Color color = new Color();
                if (TryParseColor(value, out color))
                    BtnOnOffReleasedDisabledBackgroundColor = color;
                RaisePropertyChanged(() => BtnOnOffReleasedDisabledBackgroundColorHex);
            }
        }
        public Color BtnOnOffReleasedDisabledBackgroundColor
        {
            get { return btnOnOffReleasedDisabledBackgroundColor; }
            set
            {
                if (btnOnOffReleasedDisabledBackgroundColor == value)
                    return;
                btnOnOffReleasedDisabledBackgroundColor = value;
                BtnOnOffReleasedDisabledBackgroundColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("BtnOnOffReleasedDisabledBackgroundColor");
                RaisePropertyChanged(() => BtnOnOffReleasedDisabledBackgroundColor);
            }
        }
        /// <summary>
        /// Released, disabled border text; only a string that parses changes
        /// BtnOnOffReleasedDisabledBorderColor.
        /// </summary>
        public string BtnOnOffReleasedDisabledBorderColorHex
        {
            get { return btnOnOffReleasedDisabledBorderColorHex; }
            set
            {
                if (btnOnOffReleasedDisabledBorderColorHex == value)
                    return;
                btnOnOffReleasedDisabledBorderColorHex = value;
                Color color = new Color();
                if (TryParseColor(value, out color))
                    BtnOnOffReleasedDisabledBorderColor = color;
                RaisePropertyChanged(() => BtnOnOffReleasedDisabledBorderColorHex);
            }
        }
        public Color BtnOnOffReleasedDisabledBorderColor
        {
            get { return btnOnOffReleasedDisabledBorderColor; }
            set
            {
                if (btnOnOffReleasedDisabledBorderColor == value)
                    return;
                btnOnOffReleasedDisabledBorderColor = value;
                BtnOnOffReleasedDisabledBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("BtnOnOffReleasedDisabledBorderColor");
                RaisePropertyChanged(() => BtnOnOffReleasedDisabledBorderColor);
            }
        }
        /// <summary>
        /// Text form of the icon color paired with the Off name; it is kept separate from the On
        /// icon color below.
        /// </summary>
        public string BtnOnOffIconOffColorHex
        {
            get { return btnOnOffIconOffColorHex; }
            set
            {
                if (btnOnOffIconOffColorHex == value)
                    return;
                btnOnOffIconOffColorHex = value;
                Color color = new Color();
                if (TryParseColor(value, out color))
                    BtnOnOffIconOffColor = color;
                RaisePropertyChanged(() => BtnOnOffIconOffColorHex);
            }
        }
        public Color BtnOnOffIconOffColor
        {
            get { return btnOnOffIconOffColor; }
            set
            {
                if (btnOnOffIconOffColor == value)
                    return;
                btnOnOffIconOffColor = value;
                // The converter's string replaces any differently written hex that produced this
                // Color.
                BtnOnOffIconOffColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("BtnOnOffIconOffColor");
                RaisePropertyChanged(() => BtnOnOffIconOffColor);
            }
        }
        /// <summary>
        /// Text form of the icon color paired with the On name, synced with BtnOnOffIconOnColor in
        /// both directions.
        /// </summary>
        public string BtnOnOffIconOnColorHex
        {
            get { return btnOnOffIconOnColorHex; }
            set
            {
                if (btnOnOffIconOnColorHex == value)
                    return;
                btnOnOffIconOnColorHex = value;
                Color color = new Color();
                if (TryParseColor(value, out color))
                    BtnOnOffIconOnColor = color;
                RaisePropertyChanged(() => BtnOnOffIconOnColorHex);
            }
        }
        public Color BtnOnOffIconOnColor
        {
            get { return btnOnOffIconOnColor; }
            set
            {
                if (btnOnOffIconOnColor == value)
                    return;
                btnOnOffIconOnColor = value;
                BtnOnOffIconOnColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("BtnOnOffIconOnColor");
                RaisePropertyChanged(() => BtnOnOffIconOnColor);
            }
        }
        /// <summary>
        /// Hex text for the stop button's pressed background. A string that parses is handed to
        /// BtnStopPressedBackgroundColor, just like the on/off pairs above.
        /// </summary>
        public string BtnStopPressedBackgroundColorHex
        {
            get { return btnStopPressedBackgroundColorHex; }
            set
            {
                if (btnStopPressedBackgroundColorHex == value)
                    return;
                btnStopPressedBackgroundColorHex = value;
                Color color = new Color();
                if (TryParseColor(value, out color))
                    BtnStopPressedBackgroundColor = color;
                // Raised last, after any forwarding to the Color property has finished.
                RaisePropertyChanged(() => BtnStopPressedBackgroundColorHex  );
            }
        }
    }
}
