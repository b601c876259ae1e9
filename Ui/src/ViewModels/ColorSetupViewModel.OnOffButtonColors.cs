/*
 * Keeps on/off button colours and a submenu mouse-over colour in two synced forms, a Color and a
 * hex string, so the UI can bind either a picker or a text box. Each Color setter stores its
 * value, writes the converter's string form through the matching hex setter, calls OnColorChanged,
 * then raises its own change. Each hex setter stores the text as typed and tries to parse it back
 * into the Color. The two setters call each other, and the equality guard at the top of each is
 * what ends that loop.
 */
using System;
using System.Windows.Media;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        /// <summary>
        /// Same pattern as the button pairs below, but the hex property it writes to is not
        /// declared in this file.
        /// </summary>
        public Color SubMenuItemMouseOverColor
        {
            get => subMenuItemMouseOverColor;
            set
            {
                // Without this guard the Color and hex setters would keep calling each other.
                if (subMenuItemMouseOverColor == value) return;
                subMenuItemMouseOverColor = value;
                SubMenuItemMouseOverColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(SubMenuItemMouseOverColor));
                RaisePropertyChanged(nameof(SubMenuItemMouseOverColor));
            }
        }

        /// <summary>
        /// The hex setter keeps whatever text was assigned, even text that cannot be parsed, so a
        /// half-typed value stays in the text box.
        /// </summary>
        public string BtnOnOffPressedBackgroundColorHex
        {
            get => btnOnOffPressedBackgroundColorHex;
            set
            {
                // On a call from the Color setter, the string already matches the field, so the
                // call stops here.
                if (btnOnOffPressedBackgroundColorHex == value) return;
                btnOnOffPressedBackgroundColorHex = value;
                // Text that cannot be parsed is dropped here: the Color keeps its last good value
                // and OnColorChanged is not called.
                try
                {
                    // Parsing calls the Color setter, which writes the converter's own string back
                    // into this property. If that string differs from what was typed, it replaces
                    // the typed text. The parsed colour then equals the stored one, so the Color
                    // setter stops at its guard.
                    BtnOnOffPressedBackgroundColor = (Color) colorConverter.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Nothing
                }
                // When the inner call has rewritten the text, this raises a second change notice
                // for the same property.
                RaisePropertyChanged(nameof(BtnOnOffPressedBackgroundColorHex));
            }
        }

        /// <summary>
        /// Pressed-state background colour; it pairs with BtnOnOffPressedBackgroundColorHex.
        /// </summary>
        public Color BtnOnOffPressedBackgroundColor
        {
            get => btnOnOffPressedBackgroundColor;
            set
            {
                if (btnOnOffPressedBackgroundColor == value) return;
                // The field must be set before the hex update. The hex setter parses the text back
                // and calls this setter again, and only the equality guard stops that call.
                btnOnOffPressedBackgroundColor = value;
                BtnOnOffPressedBackgroundColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                // OnColorChanged fires once per real change. The re-entrant call from the hex
                // setter returns early at the guard.
                OnColorChanged(nameof(BtnOnOffPressedBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffPressedBackgroundColor));
            }
        }

        /// <summary>
        /// Pressed-state mouse-over background, as text. It follows the same
        /// parse-and-ignore-failure pattern as the other hex setters.
        /// </summary>
        public string BtnOnOffPressedMouseOverBackgroundColorHex
        {
            get => btnOnOffPressedMouseOverBackgroundColorHex;
            set
            {
                if (btnOnOffPressedMouseOverBackgroundColorHex == value) return;
                btnOnOffPressedMouseOverBackgroundColorHex = value;
                try
                {
                    BtnOnOffPressedMouseOverBackgroundColor = (Color) colorConverter.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // ignore
                }
                RaisePropertyChanged(nameof(BtnOnOffPressedMouseOverBackgroundColorHex));
            }
        }

        /// <summary>
        /// Colour form of the pressed mouse-over background; it keeps its hex twin in sync.
        /// </summary>
        public Color BtnOnOffPressedMouseOverBackgroundColor
        {
            get => btnOnOffPressedMouseOverBackgroundColor;
            set
            {
                if (btnOnOffPressedMouseOverBackgroundColor == value) return;
                btnOnOffPressedMouseOverBackgroundColor = value;
                BtnOnOffPressedMouseOverBackgroundColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffPressedMouseOverBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffPressedMouseOverBackgroundColor));
            }
        }

        /// <summary>
        /// Pressed-state border colour as text. A failed parse leaves BtnOnOffPressedBorderColor
        /// unchanged.
        /// </summary>
        public string BtnOnOffPressedBorderColorHex
        {
            get => btnOnOffPressedBorderColorHex;
            set
            {
                if (btnOnOffPressedBorderColorHex == value) return;
                btnOnOffPressedBorderColorHex = value;
                try
                {
                    BtnOnOffPressedBorderColor = (Color) colorConverter.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // ignore
                }
                RaisePropertyChanged(nameof(BtnOnOffPressedBorderColorHex));
            }
        }

        /// <summary>
        /// Pressed-state border colour; it writes its text form to BtnOnOffPressedBorderColorHex.
        /// </summary>
        public Color BtnOnOffPressedBorderColor
        {
            get => btnOnOffPressedBorderColor;
            set
            {
                if (btnOnOffPressedBorderColor == value) return;
                btnOnOffPressedBorderColor = value;
                BtnOnOffPressedBorderColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffPressedBorderColor));
                RaisePropertyChanged(nameof(BtnOnOffPressedBorderColor));
            }
        }

        /// <summary>
        /// Released-state background as text. Unparseable input is kept as text but not applied.
        /// </summary>
        public string BtnOnOffReleasedBackgroundColorHex
        {
            get => btnOnOffReleasedBackgroundColorHex;
            set
            {
                if (btnOnOffReleasedBackgroundColorHex == value) return;
                btnOnOffReleasedBackgroundColorHex = value;
                try
                {
                    BtnOnOffReleasedBackgroundColor = (Color) colorConverter.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Ignore
                }
                RaisePropertyChanged(nameof(BtnOnOffReleasedBackgroundColorHex));
            }
        }

        /// <summary>
        /// Released-state background colour, paired with BtnOnOffReleasedBackgroundColorHex.
        /// </summary>
        public Color BtnOnOffReleasedBackgroundColor
        {
            get => btnOnOffReleasedBackgroundColor;
            set
            {
                if (btnOnOffReleasedBackgroundColor == value) return;
                btnOnOffReleasedBackgroundColor = value;
                BtnOnOffReleasedBackgroundColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffReleasedBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffReleasedBackgroundColor));
            }
        }

        /// <summary>
        /// Released-state mouse-over background as text, with the same silent handling of parse
        /// failures.
        /// </summary>
        public string BtnOnOffReleasedMouseOverBackgroundColorHex
        {
            get => btnOnOffReleasedMouseOverBackgroundColorHex;
            set
            {
                if (btnOnOffReleasedMouseOverBackgroundColorHex == value) return;
                btnOnOffReleasedMouseOverBackgroundColorHex = value;
                try
                {
                    BtnOnOffReleasedMouseOverBackgroundColor = (Color) colorConverter.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Ignored
                }
                RaisePropertyChanged(nameof(BtnOnOffReleasedMouseOverBackgroundColorHex));
            }
        }

        /// <summary>
        /// Released-state mouse-over background colour, kept in step with its hex property.
        /// </summary>
        public Color BtnOnOffReleasedMouseOverBackgroundColor
        {
            get => btnOnOffReleasedMouseOverBackgroundColor;
            set
            {
                if (btnOnOffReleasedMouseOverBackgroundColor == value) return;
                btnOnOffReleasedMouseOverBackgroundColor = value;
                BtnOnOffReleasedMouseOverBackgroundColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffReleasedMouseOverBackgroundColor));
                RaisePropertyChanged(nameof(BtnOnOffReleasedMouseOverBackgroundColor));
            }
        }

        /// <summary>
        /// Released-state border as text. Setting it to an invalid string changes only this
        /// property.
        /// </summary>
        public string BtnOnOffReleasedBorderColorHex
        {
            get => btnOnOffReleasedBorderColorHex;
            set
            {
                if (btnOnOffReleasedBorderColorHex == value) return;
                btnOnOffReleasedBorderColorHex = value;
                try
                {
                    BtnOnOffReleasedBorderColor = (Color) colorConverter.ConvertFrom(value);
                }
                catch (Exception)
                {
                    // Ignored
                }
                RaisePropertyChanged(nameof(BtnOnOffReleasedBorderColorHex));
            }
        }

        /// <summary>
        /// Released-state border colour. Like every Color setter here, it assigns the field before
        /// updating the hex property.
        /// </summary>
        public Color BtnOnOffReleasedBorderColor
        {
            get => btnOnOffReleasedBorderColor;
            set
            {
                if (btnOnOffReleasedBorderColor == value) return;
                btnOnOffReleasedBorderColor = value;
                // The cast assumes the converter returns a string. This conversion is not wrapped
                // in a try block, unlike the parse in the hex setters.
                BtnOnOffReleasedBorderColorHex = (string) colorConverter.ConvertTo(value, typeof(string));
                OnColorChanged(nameof(BtnOnOffReleasedBorderColor));
                RaisePropertyChanged(nameof(BtnOnOffReleasedBorderColor));
            }
        }
    }
}
