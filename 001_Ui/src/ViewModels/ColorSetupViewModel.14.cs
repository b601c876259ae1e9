using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        /// <summary>
        /// Text form of the axis read-only font colour; kept in step with AxisReadonlyFontColor.
        /// Unparseable text is stored and shown but leaves the colour unchanged.
        /// </summary>
        public string AxisReadonlyFontColorHex
        {
            get { return ODOPBGDJLHMHDLGCGCOMCNJJFNPGDHOKLHCH; }
            set
            {
                // This equality check is what stops the hex and colour setters recursing forever:
                // setting the colour writes the hex back, which parses and sets the colour again,
                // and the second pass returns here.
                if (ODOPBGDJLHMHDLGCGCOMCNJJFNPGDHOKLHCH == value)
                {
                    return;
                }

                // The field is assigned before parsing so the nested colour setter, when it writes
                // the converted text back, sees a difference only if the formatting differs, e.g.
                // "red" becomes "#FFFF0000".
                ODOPBGDJLHMHDLGCGCOMCNJJFNPGDHOKLHCH = value;

                Color colorFromHex = new Color();
                // On a failed parse the colour keeps its last value, so text and colour can
                // disagree until valid text is entered.
                if (TryParseColor(value, out colorFromHex))
                {
                    AxisReadonlyFontColor = colorFromHex;
                }

                RaisePropertyChanged("AxisReadonlyFontColorHex");
            }
        }

        public Color AxisReadonlyFontColor
        {
            get { return INGFIFJEHEIIAEBHMMJDLIAHKLGJHFGBALHG; }
            set
            {
                // Color is a struct, so Equals compares channel values; an identical colour raises
                // no change and no OnColorChanged.
                if (INGFIFJEHEIIAEBHMMJDLIAHKLGJHFGBALHG.Equals(value))
                {
                    return;
                }

                INGFIFJEHEIIAEBHMMJDLIAHKLGJHFGBALHG = value;

                // The hex is updated before OnColorChanged and the colour's own notification, so
                // listeners reading the text already see the new value.
                AxisReadonlyFontColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("AxisReadonlyFontColor");
                RaisePropertyChanged("AxisReadonlyFontColor");
            }
        }


        /// <summary>
        /// Same text and colour pairing as the axis font colour, for the tab header hover colour.
        /// </summary>
        public string TabControlHeaderMouseOverColorHex
        {
            get { return ILOAPLFHCNKPHACODGBMLEAEODFKGKJGIONJ; }
            set
            {
                if (ILOAPLFHCNKPHACODGBMLEAEODFKGKJGIONJ == value)
                {
                    return;
                }

                ILOAPLFHCNKPHACODGBMLEAEODFKGKJGIONJ = value;

                Color colorFromHex = new Color();
                if (TryParseColor(value, out colorFromHex))
                {
                    TabControlHeaderMouseOverColor = colorFromHex;
                }

                RaisePropertyChanged("TabControlHeaderMouseOverColorHex");
            }
        }

        public Color TabControlHeaderMouseOverColor
        {
            get { return AJHJPPFIBPINBGFPAKLDFLJGJOIEOILHHEOP; }
            set
            {
                if (AJHJPPFIBPINBGFPAKLDFLJGJOIEOILHHEOP.Equals(value))
                {
                    return;
                }

                AJHJPPFIBPINBGFPAKLDFLJGJOIEOILHHEOP = value;

                TabControlHeaderMouseOverColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("TabControlHeaderMouseOverColor");
                RaisePropertyChanged("TabControlHeaderMouseOverColor");
            }
        }


        /// <summary>
        /// Same text and colour pairing, for the tab header colour.
        /// </summary>
        public string TabControlHeaderColorHex
        {
            get { return INOKLIIIICPAEGEMGLOHLEJIINGOIPIOAHCE; }
            set
            {
                if (INOKLIIIICPAEGEMGLOHLEJIINGOIPIOAHCE == value)
                {
                    return;
                }
                
                INOKLIIIICPAEGEMGLOHLEJIINGOIPIOAHCE = value;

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
            get { return MPHKANHDILICMDCPHONHFAKLNKAMLIPELPNH; }
            set
            {
                if (MPHKANHDILICMDCPHONHFAKLNKAMLIPELPNH.Equals(value))
                {
                    return;
                }

                MPHKANHDILICMDCPHONHFAKLNKAMLIPELPNH = value;

                TabControlHeaderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("TabControlHeaderColor");
                RaisePropertyChanged("TabControlHeaderColor");
            }
        }


        /// <summary>
        /// Same text and colour pairing, for the tab border colour.
        /// </summary>
        public string TabBorderColorHex
        {
            get { return KODJGAJHOKAACCPADEPGKNAKMMBMLOPKFEAL; }
            set
            {
                if (KODJGAJHOKAACCPADEPGKNAKMMBMLOPKFEAL == value)
                {
                    return;
                }

                KODJGAJHOKAACCPADEPGKNAKMMBMLOPKFEAL = value;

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
            get { return OLGFNLJDIAPCHACAAKONNPMGCOALHMHBJCKC; }
            set
            {
                if (OLGFNLJDIAPCHACAAKONNPMGCOALHMHBJCKC.Equals(value))
                {
                    return;
                }

                OLGFNLJDIAPCHACAAKONNPMGCOALHMHBJCKC = value;

                TabBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("TabBorderColor");
                RaisePropertyChanged("TabBorderColor");
            }
        }


        public ICommand WindowLoadedCommand
        {
            get { return MMFOCHBFDMIKJIAGFEKFGPCLHMLHKJHAABJJ; }
            private set { MMFOCHBFDMIKJIAGFEKFGPCLHMLHKJHAABJJ = value; }
        }

        public ICommand WindowClosingCommand
        {
            get { return PAEBMGLALDCGBMKHCEOEIPFCBBJENBENBLCK; }
            private set { PAEBMGLALDCGBMKHCEOEIPFCBBJENBENBLCK = value; }
        }

        public ICommand SaveColorsToFileCommand
        {
            get { return HAEHHBPEFOIEDCFFPMFIOJGGEMBCOANLFKDG; }
            private set { HAEHHBPEFOIEDCFFPMFIOJGGEMBCOANLFKDG = value; }
        }

        public ICommand LoadColorsFromFileCommand
        {
            get { return PINMABNJJMNPCIPGDKABMHDMPFHJOOJIOBIL; }
            private set { PINMABNJJMNPCIPGDKABMHDMPFHJOOJIOBIL = value; }
        }

        /// <summary>
        /// Input control is switched on while this screen is open and off again on closing; the two
        /// must stay paired or control stays in the wrong state after the window goes.
        /// </summary>
        private void PerformWindowLoaded(RoutedEventArgs routedEventArgs)
        {
            KNONBIJKGOIDOGNDJOCODECCHODBIIJIEENF.ControlInput = true;
        }

        private void PerformWindowClosing()
        {
            KNONBIJKGOIDOGNDJOCODECCHODBIIJIEENF.ControlInput = false;
        }
    }
}
