/*
 * Keeps pairs of border, group-body background, error and warning-icon colors, each held both as a
 * Color and as hex text, in step with each other for data binding. Setting a Color stores it,
 * rewrites its hex text through colorConverter, calls OnColorChanged and raises its own change
 * notification. Setting hex text stores it and, only when TryParseColor accepts it, forwards the
 * parsed Color to the matching Color setter, which loops back once to the hex setter. The equality
 * checks at the top of every setter stop that loop.
 */
using System.Windows.Media;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        ///     Border color
        /// </summary>
        public Color ButtonBorderColor
        {
            get { return buttonBorderColor; }

            set
            {
                // Without this check the Color and hex setters would keep calling each other,
                // because each assigns the other.
                if (buttonBorderColor == value)
                    return;

                // The field must be set before the hex text is rewritten: the hex setter re-enters
                // this setter with the parsed value, and that call must find the field already
                // equal so it returns at once.
                buttonBorderColor = value;
                // The stored hex text becomes the converter's own spelling of the color, not
                // whatever the user typed.
                ButtonBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ButtonBorderColor");
                RaisePropertyChanged("ButtonBorderColor");
            }
        }

        public string GroupBoxBorderColorHex
        {
            get { return groupBoxBorderColorHex; }
            set
            {
                if (groupBoxBorderColorHex == value)
                    return;

                // The raw text is stored even when it does not parse, so the bound text box keeps
                // showing what was typed.
                groupBoxBorderColorHex = value;
                Color color;
                // On a failed parse the Color, and so OnColorChanged, are left alone; only the hex
                // notification below is raised.
                if (TryParseColor(value, out color))
                {
                    // Traced: text that parses to a new color enters the Color setter, which
                    // writes the converter's string back here. If that string differs from the
                    // typed text, this setter runs again, parses the same color and stops at the
                    // Color equality check. The hex notification can then be raised twice.
                    GroupBoxBorderColor = color;
                }
                RaisePropertyChanged("GroupBoxBorderColorHex");
            }
        }
        public Color GroupBoxBorderColor
        {
            get { return groupBoxBorderColor; }
            set
            {
                if (groupBoxBorderColor == value)
                    return;

                groupBoxBorderColor = value;
                // Entering the hex setter with this string parses it back to the value just
                // stored, so the equality check there ends the round trip.
                GroupBoxBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("GroupBoxBorderColor");
                RaisePropertyChanged("GroupBoxBorderColor");
            }
        }

        public string AlternateBorderColorHex
        {
            get { return alternateBorderColorHex; }
            set
            {
                if (alternateBorderColorHex == value)
                    return;

                alternateBorderColorHex = value;
                Color color;
                // Text that parses to the color already stored keeps the typed spelling, because
                // the Color setter returns early.
                if (TryParseColor(value, out color))
                {
                    AlternateBorderColor = color;
                }
                RaisePropertyChanged("AlternateBorderColorHex");
            }
        }
        public Color AlternateBorderColor
        {
            get { return alternateBorderColor; }
            set
            {
                if (alternateBorderColor == value)
                    return;

                alternateBorderColor = value;
                AlternateBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("AlternateBorderColor");
                RaisePropertyChanged("AlternateBorderColor");
            }
        }

        public string AlternateLightBorderColorHex
        {
            get { return alternateLightBorderColorHex; }
            set
            {
                if (alternateLightBorderColorHex == value)
                    return;

                alternateLightBorderColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                {
                    AlternateLightBorderColor = color;
                }
                RaisePropertyChanged("AlternateLightBorderColorHex");
            }
        }
        public Color AlternateLightBorderColor
        {
            get { return alternateLightBorderColor; }
            set
            {
                if (alternateLightBorderColor == value)
                    return;

                alternateLightBorderColor = value;
                // Same round trip as the other pairs; OnColorChanged runs only after the hex text
                // is already in step.
                AlternateLightBorderColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("AlternateLightBorderColor");
                RaisePropertyChanged("AlternateLightBorderColor");
            }
        }

        public string GroupBodyBackgroundColorHex
        {
            get { return groupBodyBackgroundColorHex; }
            set
            {
                if (groupBodyBackgroundColorHex == value)
                    return;

                groupBodyBackgroundColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                {
                    GroupBodyBackgroundColor = color;
                }
                RaisePropertyChanged("GroupBodyBackgroundColorHex");
            }
        }
        public Color GroupBodyBackgroundColor
        {
            get { return groupBodyBackgroundColor; }
            set
            {
                if (groupBodyBackgroundColor == value)
                    return;

                groupBodyBackgroundColor = value;
                // Rewriting the hex here also raises its notification before this property's own
                // notification below.
                GroupBodyBackgroundColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("GroupBodyBackgroundColor");
                RaisePropertyChanged("GroupBodyBackgroundColor");
            }
        }

        public string ErrorColorHex
        {
            get { return errorColorHex; }
            set
            {
                if (errorColorHex == value)
                    return;

                errorColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                {
                    ErrorColor = color;
                }
                RaisePropertyChanged("ErrorColorHex");
            }
        }
        public Color ErrorColor
        {
            get { return errorColor; }
            set
            {
                if (errorColor == value)
                    return;

                errorColor = value;
                // The hex text can't drift from ErrorColor after a direct Color assignment.
                ErrorColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("ErrorColor");
                RaisePropertyChanged("ErrorColor");
            }
        }

        public string WarningIconColorHex
        {
            get { return warningIconColorHex; }
            set
            {
                if (warningIconColorHex == value)
                    return;

                warningIconColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                {
                    WarningIconColor = color;
                }
                RaisePropertyChanged("WarningIconColorHex");
            }
        }
        public Color WarningIconColor
        {
            get { return warningIconColor; }
            set
            {
                if (warningIconColor == value)
                    return;

                warningIconColor = value;
                // A change to the Color always leaves the hex text in the converter's format.
                WarningIconColorHex = colorConverter.ConvertToString(value);
                OnColorChanged("WarningIconColor");
                RaisePropertyChanged("WarningIconColor");
            }
        }
    }
}
