using Common;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    using System.Windows.Media;

    public partial class ColorSetupViewModel : ViewModelBase
    {
        #region DisabledButtonBackgroundColor

        /// <summary>
        /// Text form of DisabledButtonBackgroundColor. Typed text is kept even when it does not
        /// parse, so the box keeps what the user entered while the colour stays at its last valid
        /// value.
        /// </summary>
        public string DisabledButtonBackgroundColorHex
        {
            get { return AMADHHBFDAPHOPPCLKCAPFCMCLLONFOPILHH; }
            set
            {
                if (AMADHHBFDAPHOPPCLKCAPFCMCLLONFOPILHH == value)
                {
                    return;
                }

                // The text is stored before parsing, so invalid input is held as typed and later
                // valid input is compared against it, not against the colour.
                AMADHHBFDAPHOPPCLKCAPFCMCLLONFOPILHH = value;

                Color color;
                // On a failed parse only the text changes; the colour, OnColorChanged and the
                // colour notification are all skipped.
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => DisabledButtonBackgroundColorHex);
                    return;
                }

                // This runs the colour setter, which writes the converted text back into this
                // property. That text may replace what was typed. The re-entrant call stops at the
                // equality check above when the text matches.
                DisabledButtonBackgroundColor = color;
                RaisePropertyChanged(() => DisabledButtonBackgroundColorHex);
            }
        }

        /// <summary>
        /// Colour form of the disabled button background. Every real change also updates the hex
        /// text and reports through OnColorChanged.
        /// </summary>
        public Color DisabledButtonBackgroundColor
        {
            get { return DEJIJFLGMHJDPPINGBFKDKDMCDEDKOIIEDJB; }
            set
            {
                // This check also ends the loop: when the hex setter parses text and assigns the
                // colour, an equal colour returns here.
                if (DEJIJFLGMHJDPPINGBFKDKDMCDEDKOIIEDJB == value)
                {
                    return;
                }

                // The field must be set before the hex text is written. The nested hex setter
                // assigns this colour again, and the equality check then returns instead of
                // recursing.
                DEJIJFLGMHJDPPINGBFKDKDMCDEDKOIIEDJB = value;
                // The hex text is regenerated from the colour, so both forms agree after the
                // colour is set directly.
                DisabledButtonBackgroundColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                // The screen hears about the change by property name, before the colour's own
                // change notification and after the text is updated.
                OnColorChanged("DisabledButtonBackgroundColor");
                RaisePropertyChanged(() => DisabledButtonBackgroundColor);
            }
        }

        #endregion

        #region ButtonDownBackgroundColor

        /// <summary>
        /// Same text-and-colour pairing as DisabledButtonBackgroundColorHex. Invalid text is kept
        /// but not applied.
        /// </summary>
        public string ButtonDownBackgroundColorHex
        {
            get { return ELBDBPHLIOICPIDKJCNFFCHNPNGFFHFBNGMG; }
            set
            {
                if (ELBDBPHLIOICPIDKJCNFFCHNPNGFFHFBNGMG == value)
                {
                    return;
                }

                ELBDBPHLIOICPIDKJCNFFCHNPNGFFHFBNGMG = value;
                Color color;
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => ButtonDownBackgroundColorHex);
                    return;
                }

                ButtonDownBackgroundColor = color;
                RaisePropertyChanged(() => ButtonDownBackgroundColorHex);
            }
        }

        /// <summary>
        /// Same pattern. The field is set before the hex text is written back, so the two setters
        /// stop after one round.
        /// </summary>
        public Color ButtonDownBackgroundColor
        {
            get { return AGGCKONCJPDADLJIHBCIALMLMFGFOACHIHJN; }
            set
            {
                if (AGGCKONCJPDADLJIHBCIALMLMFGFOACHIHJN == value)
                {
                    return;
                }

                AGGCKONCJPDADLJIHBCIALMLMFGFOACHIHJN = value;
                ButtonDownBackgroundColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("ButtonDownBackgroundColor");
                RaisePropertyChanged(() => ButtonDownBackgroundColor);
            }
        }

        #endregion

        #region ButtonDownBorderColor

        /// <summary>
        /// Same text-and-colour pairing as the other Hex properties.
        /// </summary>
        public string ButtonDownBorderColorHex
        {
            get { return ABIHIDIDJDLKJNOFOLPKOECMDBPIPDPGPLGC; }
            set
            {
                if (ABIHIDIDJDLKJNOFOLPKOECMDBPIPDPGPLGC == value)
                {
                    return;
                }

                ABIHIDIDJDLKJNOFOLPKOECMDBPIPDPGPLGC = value;

                Color color;
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => ButtonDownBorderColorHex);

                    return;
                }

                ButtonDownBorderColor = color;
                RaisePropertyChanged(() => ButtonDownBorderColorHex);
            }
        }

        /// <summary>
        /// Same ordering rule: field first, then hex text, then OnColorChanged, then notification.
        /// </summary>
        public Color ButtonDownBorderColor
        {
            get { return MPGHHIADOCAEADEAJOBOBNHJFEMMPOEIGGFP; }
            set
            {
                if (MPGHHIADOCAEADEAJOBOBNHJFEMMPOEIGGFP == value)
                {
                    return;
                }

                MPGHHIADOCAEADEAJOBOBNHJFEMMPOEIGGFP = value;
                ButtonDownBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("ButtonDownBorderColor");
                RaisePropertyChanged(() => ButtonDownBorderColor);
            }
        }

        #endregion

        #region ButtonDownMouseOverBorderColor

        /// <summary>
        /// Same text-and-colour pairing as the other Hex properties.
        /// </summary>
        public string ButtonDownMouseOverBorderColorHex
        {
            get { return AHLKELOFAFOFLCDENMNJLNCLANLDCFPLNAHP; }
            set
            {
                if (AHLKELOFAFOFLCDENMNJLNCLANLDCFPLNAHP == value)
                {
                    return;
                }

                AHLKELOFAFOFLCDENMNJLNCLANLDCFPLNAHP = value;

                Color color;
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => ButtonDownMouseOverBorderColorHex);
                    return;
                }

                ButtonDownMouseOverBorderColor = color;
                RaisePropertyChanged(() => ButtonDownMouseOverBorderColorHex);
            }
        }

        /// <summary>
        /// Same ordering rule as the other colour setters.
        /// </summary>
        public Color ButtonDownMouseOverBorderColor
        {
            get { return MKDAAPKHMNBEIPCJAJHMBEGOHKCBIGGPKEBP; }
            set
            {
                if (MKDAAPKHMNBEIPCJAJHMBEGOHKCBIGGPKEBP == value)
                {
                    return;
                }

                MKDAAPKHMNBEIPCJAJHMBEGOHKCBIGGPKEBP = value;
                ButtonDownMouseOverBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("ButtonDownMouseOverBorderColor");
                RaisePropertyChanged(() => ButtonDownMouseOverBorderColor);
            }
        }

        #endregion

        #region ButtonDownDisabledBorderColor

        /// <summary>
        /// Same text-and-colour pairing as the other Hex properties.
        /// </summary>
        public string ButtonDownDisabledBorderColorHex
        {
            get { return ACHDKNHEAHEDNIKFAPJNKAKOEPBBKECCEKEG; }
            set
            {
                if (ACHDKNHEAHEDNIKFAPJNKAKOEPBBKECCEKEG == value)
                {
                    return;
                }

                ACHDKNHEAHEDNIKFAPJNKAKOEPBBKECCEKEG = value;
                Color color;
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => ButtonDownDisabledBorderColorHex);
                    return;
                }

                ButtonDownDisabledBorderColor = color;
                RaisePropertyChanged(() => ButtonDownDisabledBorderColorHex);
            }
        }

        /// <summary>
        /// Same ordering rule as the other colour setters.
        /// </summary>
        public Color ButtonDownDisabledBorderColor
        {
            get { return GMMMCAFDLBKCFCMAOCLEBOCMPMFMOAEICNEE; }
            set
            {
                if (GMMMCAFDLBKCFCMAOCLEBOCMPMFMOAEICNEE == value)
                {
                    return;
                }

                GMMMCAFDLBKCFCMAOCLEBOCMPMFMOAEICNEE = value;
                ButtonDownDisabledBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("ButtonDownDisabledBorderColor");
                RaisePropertyChanged(() => ButtonDownDisabledBorderColor);
            }
        }

        #endregion

        #region ButtonDisabledLedTriggerColor

        /// <summary>
        /// Same text-and-colour pairing as the other Hex properties.
        /// </summary>
        public string ButtonDisabledLedTriggerColorHex
        {
            get { return JJOAGLHEKBJFDGADHKHEBAHCALBBGLILAGLK; }
            set
            {
                if (JJOAGLHEKBJFDGADHKHEBAHCALBBGLILAGLK == value)
                {
                    return;
                }

                JJOAGLHEKBJFDGADHKHEBAHCALBBGLILAGLK = value;
                Color color;
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => ButtonDisabledLedTriggerColorHex);
                    return;
                }

                ButtonDisabledLedTriggerColor = color;
                RaisePropertyChanged(() => ButtonDisabledLedTriggerColorHex);
            }
        }

        /// <summary>
        /// Same ordering rule as the other colour setters.
        /// </summary>
        public Color ButtonDisabledLedTriggerColor
        {
            get { return MHLAKAENODEAPHKMDANDOCOALNECHEGOBGLC; }
            set
            {
                if (MHLAKAENODEAPHKMDANDOCOALNECHEGOBGLC == value)
                {
                    return;
                }

                MHLAKAENODEAPHKMDANDOCOALNECHEGOBGLC = value;
                ButtonDisabledLedTriggerColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("ButtonDisabledLedTriggerColor");
                RaisePropertyChanged(() => ButtonDisabledLedTriggerColor);
            }
        }

        #endregion

        #region ButtonBorderColor

        /// <summary>
        /// Text form of ButtonBorderColor. Valid text is passed to that property, and invalid text
        /// is kept without changing the colour.
        /// </summary>
        public string ButtonBorderColorHex
        {
            get { return NJKDJEJEOGBNAECHIIFICGNIIBGJCDNLJPOP; }
            set
            {
                if (NJKDJEJEOGBNAECHIIFICGNIIBGJCDNLJPOP == value)
                {
                    return;
                }

                NJKDJEJEOGBNAECHIIFICGNIIBGJCDNLJPOP = value;

                Color color;
                if (!value.TryParseToColorHexString(out color))
                {
                    RaisePropertyChanged(() => ButtonBorderColorHex);
                    return;
                }

                ButtonBorderColor = color;
                RaisePropertyChanged(() => ButtonBorderColorHex);
            }
        }

        #endregion
    }
}
