/*
 * Holds the editable colors for the stop and start buttons in their pressed, released, disabled
 * and mouse-over states as pairs of properties: a Color and the same color as hex text, so a view
 * can bind to either. Setting the text parses it with TryParseColor and, on success, assigns the
 * Color property. Setting the Color formats it back to text through colorConverter, calls
 * OnColorChanged, then raises its own change notification. Every setter shown returns early when
 * the new value equals the stored one, and that check is what ends the text-to-Color-to-text round
 * trip.
 */
using GalaSoft.MvvmLight;
using System.Windows.Media;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel:ViewModelBase
    {
        /// <summary>
        /// Text side of the stop button's pressed-disabled border color. It may hold text that does
        /// not parse; the Color then keeps its last valid value.
        /// </summary>
        public string BtnStopPressedDisabledBorderColorHex
        {
            get { return btnStopPressedDisabledBorderColorHex; }
            set
            {
                // Without this check, the Color setter's write-back would call this setter again
                // without end.
                if (btnStopPressedDisabledBorderColorHex != value)
                {
                    // The raw text is stored before parsing, so text that fails to parse stays
                    // visible to the binding rather than being rejected.
                    btnStopPressedDisabledBorderColorHex = value;

                    Color newColor;
                    // On failure nothing else changes. On success the Color setter may overwrite
                    // this field with the converter's formatting. Typing "a" that converts back as
                    // "b" stores "a", then nests a set to "b", which parses to the same Color and
                    // stops there. The getter then returns "b".
                    if (TryParseColor(value, out newColor))
                        BtnStopPressedDisabledBorderColor = newColor;

                    // Raised after any nested Color update, so in the example above the text
                    // notification fires twice: once inside the nested call, then here.
                    RaisePropertyChanged("BtnStopPressedDisabledBorderColorHex");
                }
            }
        }


        /// <summary>
        /// Color side of the same border; the value that OnColorChanged reports.
        /// </summary>
        public Color BtnStopPressedDisabledBorderColor
        {
            get { return btnStopPressedDisabledBorderColor; }
            set
            {
                // Color equality compares the channel values, so assigning an identical color
                // raises nothing and does not call OnColorChanged.
                if (btnStopPressedDisabledBorderColor != value)
                {
                    btnStopPressedDisabledBorderColor = value;
                    // The text is brought in line with the color before OnColorChanged runs, so
                    // anything that reads the hex property from there already sees the new value.
                    BtnStopPressedDisabledBorderColorHex = (string)colorConverter.ConvertTo(value, typeof(string));

                    // Called before this property's own notification, so listeners of
                    // OnColorChanged act before bound views refresh.
                    OnColorChanged("BtnStopPressedDisabledBorderColor");
                    RaisePropertyChanged("BtnStopPressedDisabledBorderColor");
                }
            }
        }

        /// <summary>
        /// Same parse-then-assign pattern for the stop button's released-disabled background.
        /// </summary>
        public string BtnStopReleasedDisabledBackgroundColorHex
        {
            get { return btnStopReleasedDisabledBackgroundColorHex; }
            set
            {
                if (btnStopReleasedDisabledBackgroundColorHex != value)
                {
                    btnStopReleasedDisabledBackgroundColorHex = value;
                    Color newColor;
                    if (TryParseColor(value, out newColor))
                        BtnStopReleasedDisabledBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStopReleasedDisabledBackgroundColorHex");
                }
            }
        }

        /// <summary>
        /// Write-back through the text property keeps both sides equal after a Color is set
        /// directly, for example from a color picker bound to this property.
        /// </summary>
        public Color BtnStopReleasedDisabledBackgroundColor
        {
            get { return btnStopReleasedDisabledBackgroundColor; }
            set
            {
                if (btnStopReleasedDisabledBackgroundColor != value)
                {
                    btnStopReleasedDisabledBackgroundColor = value;
                    BtnStopReleasedDisabledBackgroundColorHex = (string)colorConverter.ConvertTo(value, typeof(string));

                    OnColorChanged("BtnStopReleasedDisabledBackgroundColor");
                    RaisePropertyChanged("BtnStopReleasedDisabledBackgroundColor");
                }
            }
        }
        /// <summary>
        /// Released-disabled border of the stop button; invalid text leaves the Color unchanged
        /// here too.
        /// </summary>
        public string BtnStopReleasedDisabledBorderColorHex
        {
            get { return btnStopReleasedDisabledBorderColorHex; }
            set
            {
                if (btnStopReleasedDisabledBorderColorHex != value)
                {
                    btnStopReleasedDisabledBorderColorHex = value;
                    Color newColor;
                    if (TryParseColor(value, out newColor))
                        BtnStopReleasedDisabledBorderColor = newColor;

                    RaisePropertyChanged("BtnStopReleasedDisabledBorderColorHex");
                }
            }
        }

        public Color BtnStopReleasedDisabledBorderColor
        {
            get { return btnStopReleasedDisabledBorderColor; }
            set
            {
                // Guard also stops the recursion that starts when the text setter assigns this
                // property.
                if (btnStopReleasedDisabledBorderColor != value)
                {
                    btnStopReleasedDisabledBorderColor = value;
                    BtnStopReleasedDisabledBorderColorHex = (string)colorConverter.ConvertTo(value, typeof(string));

                    OnColorChanged("BtnStopReleasedDisabledBorderColor");
                    RaisePropertyChanged("BtnStopReleasedDisabledBorderColor");
                }
            }
        }
        /// <summary>
        /// Start button, pressed background; the same ordering holds: field, parse, nested Color
        /// update, notification.
        /// </summary>
        public string BtnStartPressedBackgroundColorHex
        {
            get { return btnStartPressedBackgroundColorHex; }
            set
            {
                if (btnStartPressedBackgroundColorHex != value)
                {
                    btnStartPressedBackgroundColorHex = value;
                    Color newColor;
                    if (TryParseColor(value, out newColor))
                        BtnStartPressedBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStartPressedBackgroundColorHex");
                }
            }
        }

        public Color BtnStartPressedBackgroundColor
        {
            get { return btnStartPressedBackgroundColor; }
            set
            {
                // Only a real change starts the write-back and OnColorChanged.
                if (btnStartPressedBackgroundColor != value)
                {
                    btnStartPressedBackgroundColor = value;
                    BtnStartPressedBackgroundColorHex = (string)colorConverter.ConvertTo(value, typeof(string));

                    OnColorChanged("BtnStartPressedBackgroundColor");
                    RaisePropertyChanged("BtnStartPressedBackgroundColor");
                }
            }
        }
        /// <summary>
        /// Pressed mouse-over background of the start button; text is kept even when parsing fails.
        /// </summary>
        public string BtnStartPressedMouseOverBackgroundColorHex
        {
            get { return btnStartPressedMouseOverBackgroundColorHex; }
            set
            {
                if (btnStartPressedMouseOverBackgroundColorHex != value)
                {
                    btnStartPressedMouseOverBackgroundColorHex = value;

                    Color newColor;
                    if (TryParseColor(value, out newColor))
                        BtnStartPressedMouseOverBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStartPressedMouseOverBackgroundColorHex");
                }
            }
        }

        public Color BtnStartPressedMouseOverBackgroundColor
        {
            get { return btnStartPressedMouseOverBackgroundColor; }
            set
            {
                // Returning early here is what lets the nested text set end after a single extra
                // pass.
                if (btnStartPressedMouseOverBackgroundColor != value)
                {
                    btnStartPressedMouseOverBackgroundColor = value;
                    BtnStartPressedMouseOverBackgroundColorHex = (string)colorConverter.ConvertTo(value, typeof(string));

                    OnColorChanged("BtnStartPressedMouseOverBackgroundColor");
                    RaisePropertyChanged("BtnStartPressedMouseOverBackgroundColor");
                }
            }
        }
        /// <summary>
        /// Pressed border of the start button, text side.
        /// </summary>
        public string BtnStartPressedBorderColorHex
        {
            get { return btnStartPressedBorderColorHex; }
            set
            {
                if (btnStartPressedBorderColorHex != value)
                {
                    btnStartPressedBorderColorHex = value;

                    Color newColor;
                    if (TryParseColor(value, out newColor))
                        BtnStartPressedBorderColor = newColor;

                    RaisePropertyChanged("BtnStartPressedBorderColorHex");
                }
            }
        }

        public Color BtnStartPressedBorderColor
        {
            get { return btnStartPressedBorderColor; }
            set
            {
                if (btnStartPressedBorderColor != value)
                {
                    btnStartPressedBorderColor = value;
                    // Text written here goes back through the text setter, which parses it again;
                    // since the result equals the stored Color, that pass stops at the Color
                    // guard.
                    BtnStartPressedBorderColorHex = (string)colorConverter.ConvertTo(value, typeof(string));

                    OnColorChanged("BtnStartPressedBorderColor");
                    RaisePropertyChanged("BtnStartPressedBorderColor");
                }
            }
        }
        /// <summary>
        /// Start button, released background. The text setter feeds BtnStartReleasedBackgroundColor
        /// the same way as the pairs above.
        /// </summary>
        public string BtnStartReleasedBackgroundColorHex
        {
            get { return btnStartReleasedBackgroundColorHex; }
            set
            {
                if (btnStartReleasedBackgroundColorHex != value)
                {
                    btnStartReleasedBackgroundColorHex = value;

                    Color newColor;
                    // A failed parse leaves BtnStartReleasedBackgroundColor as it was, while the
                    // unparsed text is kept and announced.
                    if (TryParseColor(value, out newColor))
                        BtnStartReleasedBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStartReleasedBackgroundColorHex");
                }
            }
        }
    }
}
