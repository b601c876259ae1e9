/*
 * Keeps pairs of button color properties in sync for a color setup view, each pair being a hex
 * text form and a Color value. Setting the text stores it and tries to parse it. On success it
 * assigns the Color property, which stores the color, writes the converter's string back into the
 * text property, calls OnColorChanged with the property name and raises change notifications. Text
 * that does not parse is kept and announced, and the Color is left as it was. The equality check
 * at the top of every setter is what ends the mutual calls between the two setters of a pair.
 */
using Common;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    using System.Windows.Media;

    public partial class ColorSetupViewModel : ViewModelBase
    {
        #region DisabledButtonBackgroundColor

        /// <summary>
        /// Text form bound for editing. It may hold unparsable input, so it can disagree with
        /// DisabledButtonBackgroundColor until valid text is entered.
        /// </summary>
        public string DisabledButtonBackgroundColorHex
        {
            get { return disabledButtonBackgroundColorHex; }
            set
            {
                // Without this check, the write-back from the Color setter would loop forever
                // between the two setters.
                if (disabledButtonBackgroundColorHex == value)
                {
                    return;
                }

                // Stored before parsing, so partial or invalid text typed by the user stays
                // visible.
                disabledButtonBackgroundColorHex = value;

                Color color;
                // On failure, the property change is still raised so the binding shows the stored
                // text, and the Color keeps its last valid value.
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => DisabledButtonBackgroundColorHex);
                    return;
                }

                // This can re-enter this setter with the converter's string. If that string
                // differs from the typed text, for example in letter case or length, the nested
                // call replaces the field with it. The color it parses is equal to the one just
                // stored, so the Color setter returns at once and the recursion stops after one
                // level.
                DisabledButtonBackgroundColor = color;
                RaisePropertyChanged(() => DisabledButtonBackgroundColorHex);
            }
        }

        /// <summary>
        /// The authoritative value. Every change is echoed into DisabledButtonBackgroundColorHex
        /// and reported through OnColorChanged.
        /// </summary>
        public Color DisabledButtonBackgroundColor
        {
            get { return disabledButtonBackgroundColor; }
            set
            {
                if (disabledButtonBackgroundColor == value)
                {
                    return;
                }

                // Must come before the hex assignment. The nested hex setter parses back to this
                // same color, and the equality check here then ends the cycle.
                disabledButtonBackgroundColor = value;
                // Normalises the text to the converter's format, so a Color set in code also
                // updates the hex box.
                DisabledButtonBackgroundColorHex = colorConverter.ConvertToString(value);
                // Fires before this property's own change notification. The name passed matches
                // the property name.
                OnColorChanged("DisabledButtonBackgroundColor");
                RaisePropertyChanged(() => DisabledButtonBackgroundColor);
            }
        }

        #endregion

        #region ButtonDownBackgroundColor

        /// <summary>
        /// Same text-to-Color pattern as DisabledButtonBackgroundColorHex, feeding
        /// ButtonDownBackgroundColor.
        /// </summary>
        public string ButtonDownBackgroundColorHex
        {
            get { return buttonDownBackgroundColorHex; }
            set
            {
                if (buttonDownBackgroundColorHex == value)
                {
                    return;
                }

                buttonDownBackgroundColorHex = value;
                Color color;
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => ButtonDownBackgroundColorHex);
                    return;
                }

                ButtonDownBackgroundColor = color;
                RaisePropertyChanged(() => ButtonDownBackgroundColorHex);
            }
        }

        /// <summary>
        /// Echoes each new value into ButtonDownBackgroundColorHex and reports it through
        /// OnColorChanged. Assigning the field first keeps the round trip from recursing.
        /// </summary>
        public Color ButtonDownBackgroundColor
        {
            get { return buttonDownBackgroundColor; }
            set
            {
                if (buttonDownBackgroundColor == value)
                {
                    return;
                }

                buttonDownBackgroundColor = value;
                ButtonDownBackgroundColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ButtonDownBackgroundColor");
                RaisePropertyChanged(() => ButtonDownBackgroundColor);
            }
        }

        #endregion

        #region ButtonDownBorderColor

        /// <summary>
        /// Text form of ButtonDownBorderColor. Invalid text is kept and announced without touching
        /// the color.
        /// </summary>
        public string ButtonDownBorderColorHex
        {
            get { return buttonDownBorderColorHex; }
            set
            {
                if (buttonDownBorderColorHex == value)
                {
                    return;
                }

                buttonDownBorderColorHex = value;

                Color color;
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => ButtonDownBorderColorHex);

                    return;
                }

                ButtonDownBorderColor = color;
                RaisePropertyChanged(() => ButtonDownBorderColorHex);
            }
        }

        /// <summary>
        /// The field is set before the hex write-back, so the nested parse hits the equality check
        /// and returns.
        /// </summary>
        public Color ButtonDownBorderColor
        {
            get { return buttonDownBorderColor; }
            set
            {
                if (buttonDownBorderColor == value)
                {
                    return;
                }

                buttonDownBorderColor = value;
                ButtonDownBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ButtonDownBorderColor");
                RaisePropertyChanged(() => ButtonDownBorderColor);
            }
        }

        #endregion

        #region ButtonDownMouseOverBorderColor

        /// <summary>
        /// Text form of ButtonDownMouseOverBorderColor. Only text that parses reaches the Color
        /// setter.
        /// </summary>
        public string ButtonDownMouseOverBorderColorHex
        {
            get { return buttonDownMouseOverBorderColorHex; }
            set
            {
                if (buttonDownMouseOverBorderColorHex == value)
                {
                    return;
                }

                buttonDownMouseOverBorderColorHex = value;

                Color color;
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => ButtonDownMouseOverBorderColorHex);
                    return;
                }

                ButtonDownMouseOverBorderColor = color;
                RaisePropertyChanged(() => ButtonDownMouseOverBorderColorHex);
            }
        }

        /// <summary>
        /// Mirrors each change into ButtonDownMouseOverBorderColorHex and notifies OnColorChanged
        /// with this property's name.
        /// </summary>
        public Color ButtonDownMouseOverBorderColor
        {
            get { return buttonDownMouseOverBorderColor; }
            set
            {
                if (buttonDownMouseOverBorderColor == value)
                {
                    return;
                }

                buttonDownMouseOverBorderColor = value;
                ButtonDownMouseOverBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ButtonDownMouseOverBorderColor");
                RaisePropertyChanged(() => ButtonDownMouseOverBorderColor);
            }
        }

        #endregion

        #region ButtonDownDisabledBorderColor

        /// <summary>
        /// Text form of ButtonDownDisabledBorderColor. Unchanged input returns before any
        /// notification.
        /// </summary>
        public string ButtonDownDisabledBorderColorHex
        {
            get { return buttonDownDisabledBorderColorHex; }
            set
            {
                if (buttonDownDisabledBorderColorHex == value)
                {
                    return;
                }

                buttonDownDisabledBorderColorHex = value;
                Color color;
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => ButtonDownDisabledBorderColorHex);
                    return;
                }

                ButtonDownDisabledBorderColor = color;
                RaisePropertyChanged(() => ButtonDownDisabledBorderColorHex);
            }
        }

        /// <summary>
        /// Same ordering as the other Color setters: field first, then hex write-back, then
        /// OnColorChanged, then this property's change event.
        /// </summary>
        public Color ButtonDownDisabledBorderColor
        {
            get { return buttonDownDisabledBorderColor; }
            set
            {
                if (buttonDownDisabledBorderColor == value)
                {
                    return;
                }

                buttonDownDisabledBorderColor = value;
                ButtonDownDisabledBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ButtonDownDisabledBorderColor");
                RaisePropertyChanged(() => ButtonDownDisabledBorderColor);
            }
        }

        #endregion

        #region ButtonDisabledLedTriggerColor

        /// <summary>
        /// Text form of ButtonDisabledLedTriggerColor. A failed parse leaves the color untouched.
        /// </summary>
        public string ButtonDisabledLedTriggerColorHex
        {
            get { return buttonDisabledLedTriggerColorHex; }
            set
            {
                if (buttonDisabledLedTriggerColorHex == value)
                {
                    return;
                }

                buttonDisabledLedTriggerColorHex = value;
                Color color;
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => ButtonDisabledLedTriggerColorHex);
                    return;
                }

                ButtonDisabledLedTriggerColor = color;
                RaisePropertyChanged(() => ButtonDisabledLedTriggerColorHex);
            }
        }

        /// <summary>
        /// Each change is mirrored into ButtonDisabledLedTriggerColorHex and reported via
        /// OnColorChanged.
        /// </summary>
        public Color ButtonDisabledLedTriggerColor
        {
            get { return buttonDisabledLedTriggerColor; }
            set
            {
                if (buttonDisabledLedTriggerColor == value)
                {
                    return;
                }

                buttonDisabledLedTriggerColor = value;
                ButtonDisabledLedTriggerColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ButtonDisabledLedTriggerColor");
                RaisePropertyChanged(() => ButtonDisabledLedTriggerColor);
            }
        }

        #endregion

        #region ButtonBorderColor

        /// <summary>
        /// Text form of ButtonBorderColor. It follows the same store, parse, assign and notify
        /// sequence as the other text properties.
        /// </summary>
        public string ButtonBorderColorHex
        {
            get { return buttonBorderColorHex; }
            set
            {
                if (buttonBorderColorHex == value)
                {
                    return;
                }

                buttonBorderColorHex = value;

                Color color;
                if (!TryParseColor(value, out color))
                {
                    RaisePropertyChanged(() => ButtonBorderColorHex);
                    return;
                }

                // The nested write-back from ButtonBorderColor may replace the stored text with
                // the converter's string before the notification below is raised.
                ButtonBorderColor = color;
                RaisePropertyChanged(() => ButtonBorderColorHex);
            }
        }

        #endregion
    }
}
