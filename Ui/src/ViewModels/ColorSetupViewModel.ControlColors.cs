/*
 * Keeps theme colors in two linked forms each: a hex text property and a Color property. Setting
 * either side updates the other. The text setter parses the string with TryParseColor and, if that
 * succeeds, assigns the Color. The Color setter then writes the converter's string form back to
 * the text side. The equality checks at the top of every setter end this exchange after one round,
 * and each setter raises PropertyChanged for its own property so bindings refresh.
 */
using GalaSoft.MvvmLight;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;
using Ui.Views;
using System.Windows.Interop;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Media.Effects;
using Common;
using CommonServiceLocator;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        public string ToolTipBorderColorHex
        {
            get
            {
                return toolTipBorderColorHex;
            }
            set
            {
                // This guard ends the round trip. When the Color setter writes back a string equal
                // to the one just stored, this setter returns at once without raising another
                // notification.
                if (toolTipBorderColorHex == value)
                    return;
                // The field is stored before parsing so that the nested call coming back from the
                // Color setter sees an equal value and stops.
                toolTipBorderColorHex = value;
                Color color;
                // If parsing fails, for example on partly typed text, the text is kept exactly as
                // entered and ToolTipBorderColor keeps its last valid value.
                if (TryParseColor(value, out color))
                    ToolTipBorderColor = color;
                // This runs after the nested Color update. When the converter's text differs from
                // the typed text, this notification can fire twice: once from the nested call and
                // once here.
                RaisePropertyChanged(nameof(ToolTipBorderColorHex));
            }
        }

        public Color ToolTipBorderColor
        {
            get
            {
                return toolTipBorderColor;
            }
            set
            {
                // This stops the exchange from the Color side. The nested text setter parses the
                // converter's string back to this same color, calls this setter again and returns
                // here.
                if (toolTipBorderColor == value)
                    return;
                // The field is assigned before the text is updated, so the re-entrant call above
                // finds the value already equal.
                toolTipBorderColor = value;
                // The stored text becomes the converter's spelling of the color. After a
                // successful parse, the exact string the user typed is replaced whenever the two
                // differ.
                this.ToolTipBorderColorHex = colorConverter.ConvertToString(value);
                RaisePropertyChanged(nameof(ToolTipBorderColor));
            }
        }

        /// <summary>
        /// This is the same text-to-color pairing as the tooltip border properties, here for the
        /// check box border.
        /// </summary>
        public string CheckBoxBorderColorHex
        {
            get
            {
                return checkBoxBorderColorHex;
            }
            set
            {
                if (checkBoxBorderColorHex == value)
                    return;
                checkBoxBorderColorHex = value;
                Color color;
                // Only a successful parse reaches CheckBoxBorderColor. Invalid text leaves the
                // previous color in place.
                if (TryParseColor(value, out color))
                    CheckBoxBorderColor = color;
                RaisePropertyChanged(nameof(CheckBoxBorderColorHex));
            }
        }

        public Color CheckBoxBorderColor
        {
            get
            {
                return checkBoxBorderColor;
            }
            set
            {
                if (checkBoxBorderColor == value)
                    return;
                checkBoxBorderColor = value;
                // Writing the text back also covers values set directly as a Color, so both forms
                // stay in sync.
                this.CheckBoxBorderColorHex = colorConverter.ConvertToString(value);
                RaisePropertyChanged(nameof(CheckBoxBorderColor));
            }
        }

        /// <summary>
        /// This pairs the text box border hex text with TextBoxBorderColor, following the same
        /// parse-then-write-back cycle.
        /// </summary>
        public string TextBoxBorderColorHex
        {
            get
            {
                return textBoxBorderColorHex;
            }
            set
            {
                if (textBoxBorderColorHex == value)
                    return;
                textBoxBorderColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                    TextBoxBorderColor = color;
                RaisePropertyChanged(nameof(TextBoxBorderColorHex));
            }
        }

        public Color TextBoxBorderColor
        {
            get
            {
                return textBoxBorderColor;
            }
            set
            {
                if (textBoxBorderColor == value)
                    return;
                textBoxBorderColor = value;
                // Converting back normalises the hex field to the converter's output even when the
                // change started from the text side.
                this.TextBoxBorderColorHex = colorConverter.ConvertToString(value);
                RaisePropertyChanged(nameof(TextBoxBorderColor));
            }
        }

        /// <summary>
        /// This follows the same linked pattern for the menu item hover color.
        /// </summary>
        public string MenuItemMouseOverColorHex
        {
            get
            {
                return menuItemMouseOverColorHex;
            }
            set
            {
                if (menuItemMouseOverColorHex == value)
                    return;
                menuItemMouseOverColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                    MenuItemMouseOverColor = color;
                RaisePropertyChanged(nameof(MenuItemMouseOverColorHex));
            }
        }

        public Color MenuItemMouseOverColor
        {
            get
            {
                return menuItemMouseOverColor;
            }
            set
            {
                if (menuItemMouseOverColor == value)
                    return;
                menuItemMouseOverColor = value;
                this.MenuItemMouseOverColorHex = colorConverter.ConvertToString(value);
                RaisePropertyChanged(nameof(MenuItemMouseOverColor));
            }
        }

        /// <summary>
        /// This follows the same linked pattern for the diagnostic scroll viewer color; unparseable
        /// text is stored but not applied.
        /// </summary>
        public string DiagnosticScrollViewerColorHex
        {
            get
            {
                return diagnosticScrollViewerColorHex;
            }
            set
            {
                if (diagnosticScrollViewerColorHex == value)
                    return;
                diagnosticScrollViewerColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                    DiagnosticScrollViewerColor = color;
                RaisePropertyChanged(nameof(DiagnosticScrollViewerColorHex));
            }
        }

        public Color DiagnosticScrollViewerColor
        {
            get
            {
                return diagnosticScrollViewerColor;
            }
            set
            {
                if (diagnosticScrollViewerColor == value)
                    return;
                diagnosticScrollViewerColor = value;
                // Setting the color in code updates DiagnosticScrollViewerColorHex, which parses
                // back to an equal color and stops.
                this.DiagnosticScrollViewerColorHex = colorConverter.ConvertToString(value);
                RaisePropertyChanged(nameof(DiagnosticScrollViewerColor));
            }
        }

        /// <summary>
        /// This follows the same linked pattern for the selected list item color.
        /// </summary>
        public string SelectedListItemColorHex
        {
            get
            {
                return selectedListItemColorHex;
            }
            set
            {
                if (selectedListItemColorHex == value)
                    return;
                selectedListItemColorHex = value;
                Color color;
                if (TryParseColor(value, out color))
                    SelectedListItemColor = color;
                RaisePropertyChanged(nameof(SelectedListItemColorHex));
            }
        }

        public Color SelectedListItemColor
        {
            get
            {
                return selectedListItemColor;
            }
            set
            {
                if (selectedListItemColor == value)
                    return;
                selectedListItemColor = value;
                // The write-back goes through the text setter, so SelectedListItemColorHex raises
                // its own change notification as well.
                this.SelectedListItemColorHex = colorConverter.ConvertToString(value);
                RaisePropertyChanged(nameof(SelectedListItemColor));
            }
        }

        /// <summary>
        /// This is the text side of the submenu hover color, with the same guard and
        /// store-before-parse order as the pairs above.
        /// </summary>
        public string SubMenuItemMouseOverColorHex
        {
            get
            {
                return subMenuItemMouseOverColorHex;
            }
            set
            {
                if (subMenuItemMouseOverColorHex == value)
                    return;
                subMenuItemMouseOverColorHex = value;
                Color color;
                // The parsed color is handed to the SubMenuItemMouseOverColor setter, so any
                // write-back from that side meets the guard above.
                if (TryParseColor(value, out color))
                    SubMenuItemMouseOverColor = color;
                RaisePropertyChanged(nameof(SubMenuItemMouseOverColorHex));
            }
        }
    }


}
