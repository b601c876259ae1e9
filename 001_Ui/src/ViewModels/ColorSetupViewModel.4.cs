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
            // Only the colour form of this border colour is shown in this file; no paired setter
            // is shown that writes the value back.
            get { return OKDEGGLIBIOJPPCFPBAEMOBMNFGPJCJIMLLH; }

            set
            {
                // This equality check stops the recursion with the hex setter: after the round
                // trip through the hex text, the colour compares equal and returns here.
                if (OKDEGGLIBIOJPPCFPBAEMOBMNFGPJCJIMLLH == value)
                    return;

                OKDEGGLIBIOJPPCFPBAEMOBMNFGPJCJIMLLH = value;
                // The field is assigned before the hex is regenerated, so the nested call back
                // into this setter sees the new value and stops at once.
                ButtonBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                // OnColorChanged runs before this property's own notification, and after the hex
                // notification raised inside the hex setter.
                OnColorChanged("ButtonBorderColor");
                RaisePropertyChanged("ButtonBorderColor");
            }
        }

        /// <summary>
        /// Hex text and colour value mirror each other: setting one calls the other's setter. The
        /// loop ends because the other setter sees an equal value and returns early.
        /// </summary>
        public string GroupBoxBorderColorHex
        {
            get { return MADOOPNBBPNBOBFNGCNCFEJFLHILKFMAJMOP; }
            set
            {
                // Identical text is ignored, so re-entry from the colour setter raises no
                // duplicate notification.
                if (MADOOPNBBPNBOBFNGCNCFEJFLHILKFMAJMOP == value)
                    return;

                // Store the text before parsing. When the colour setter writes back its own
                // formatted text, this setter may see it as different and run once more; it then
                // parses to the same colour and the chain ends.
                MADOOPNBBPNBOBFNGCNCFEJFLHILKFMAJMOP = value;
                Color color;
                // Text that does not parse is still stored and announced, so the field keeps what
                // the user typed while the colour value stays at its last valid setting.
                if (TryParseRGBHex(value, out color))
                {
                    // Parsing assigns through the colour property, not its field, so the change
                    // reaches OnColorChanged; writing the field directly would skip it.
                    GroupBoxBorderColor = color;
                }
                RaisePropertyChanged("GroupBoxBorderColorHex");
            }
        }
        /// <summary>
        /// Editable counterpart of GroupBoxBorderColorHex; each change is applied through
        /// OnColorChanged and then announced.
        /// </summary>
        public Color GroupBoxBorderColor
        {
            get { return OEOGKIIKJNPKLGNBHLBDGNMKIBJCHFBPGBBB; }
            set
            {
                if (OEOGKIIKJNPKLGNBHLBDGNMKIBJCHFBPGBBB == value)
                    return;

                OEOGKIIKJNPKLGNBHLBDGNMKIBJCHFBPGBBB = value;
                // The stored text is replaced by the formatter's output, so text the user typed in
                // another valid form is rewritten after it parses.
                GroupBoxBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("GroupBoxBorderColor");
                RaisePropertyChanged("GroupBoxBorderColor");
            }
        }

        public string AlternateBorderColorHex
        {
            get { return JMPKOOEGANAIMBLJIEDJLDLABCIAIBAEIBGB; }
            set
            {
                if (JMPKOOEGANAIMBLJIEDJLDLABCIAIBAEIBGB == value)
                    return;

                JMPKOOEGANAIMBLJIEDJLDLABCIAIBAEIBGB = value;
                Color color;
                if (TryParseRGBHex(value, out color))
                {
                    AlternateBorderColor = color;
                }
                RaisePropertyChanged("AlternateBorderColorHex");
            }
        }
        public Color AlternateBorderColor
        {
            get { return PGLNOGMACDIKKPKAFCJKLPCEOJHPIOLIIGAG; }
            set
            {
                if (PGLNOGMACDIKKPKAFCJKLPCEOJHPIOLIIGAG == value)
                    return;

                PGLNOGMACDIKKPKAFCJKLPCEOJHPIOLIIGAG = value;
                AlternateBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("AlternateBorderColor");
                RaisePropertyChanged("AlternateBorderColor");
            }
        }

        public string AlternateLightBorderColorHex
        {
            get { return EBHBLBGOAAKJBBJNAIHPMGHIICJIBDFJFAJD; }
            set
            {
                if (EBHBLBGOAAKJBBJNAIHPMGHIICJIBDFJFAJD == value)
                    return;

                EBHBLBGOAAKJBBJNAIHPMGHIICJIBDFJFAJD = value;
                Color color;
                if (TryParseRGBHex(value, out color))
                {
                    AlternateLightBorderColor = color;
                }
                RaisePropertyChanged("AlternateLightBorderColorHex");
            }
        }
        public Color AlternateLightBorderColor
        {
            get { return BPADEFGOGEJOAPPNCDOKFNDLADEGDDIKLMMC; }
            set
            {
                if (BPADEFGOGEJOAPPNCDOKFNDLADEGDDIKLMMC == value)
                    return;

                BPADEFGOGEJOAPPNCDOKFNDLADEGDDIKLMMC = value;
                AlternateLightBorderColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("AlternateLightBorderColor");
                RaisePropertyChanged("AlternateLightBorderColor");
            }
        }

        public string GroupBodyBackgroundColorHex
        {
            get { return LFIFPEFNEDCLLINJBMJDABMMECKADMFNPDGA; }
            set
            {
                if (LFIFPEFNEDCLLINJBMJDABMMECKADMFNPDGA == value)
                    return;

                LFIFPEFNEDCLLINJBMJDABMMECKADMFNPDGA = value;
                Color color;
                if (TryParseRGBHex(value, out color))
                {
                    GroupBodyBackgroundColor = color;
                }
                RaisePropertyChanged("GroupBodyBackgroundColorHex");
            }
        }
        public Color GroupBodyBackgroundColor
        {
            get { return OHIAOPOPNKEDHMFFLFJFECJCFFJKOMNOPNCJ; }
            set
            {
                if (OHIAOPOPNKEDHMFFLFJFECJCFFJKOMNOPNCJ == value)
                    return;

                OHIAOPOPNKEDHMFFLFJFECJCFFJKOMNOPNCJ = value;
                GroupBodyBackgroundColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("GroupBodyBackgroundColor");
                RaisePropertyChanged("GroupBodyBackgroundColor");
            }
        }

        public string ErrorColorHex
        {
            get { return LAAKKHKLNKOJCCMDNIOKIGLFGDIJHDBGFGDN; }
            set
            {
                if (LAAKKHKLNKOJCCMDNIOKIGLFGDIJHDBGFGDN == value)
                    return;

                LAAKKHKLNKOJCCMDNIOKIGLFGDIJHDBGFGDN = value;
                Color color;
                if (TryParseRGBHex(value, out color))
                {
                    ErrorColor = color;
                }
                RaisePropertyChanged("ErrorColorHex");
            }
        }
        public Color ErrorColor
        {
            get { return BGEONHGLJDECBBAKBMHEJEHLDBEHJIMHCBBK; }
            set
            {
                if (BGEONHGLJDECBBAKBMHEJEHLDBEHJIMHCBBK == value)
                    return;

                BGEONHGLJDECBBAKBMHEJEHLDBEHJIMHCBBK = value;
                ErrorColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("ErrorColor");
                RaisePropertyChanged("ErrorColor");
            }
        }

        public string WarningIconColorHex
        {
            get { return CFNDCDMCPIJANEMEBKJIKPLLNBFNJNPKIAAM; }
            set
            {
                if (CFNDCDMCPIJANEMEBKJIKPLLNBFNJNPKIAAM == value)
                    return;

                CFNDCDMCPIJANEMEBKJIKPLLNBFNJNPKIAAM = value;
                Color color;
                if (TryParseRGBHex(value, out color))
                {
                    WarningIconColor = color;
                }
                RaisePropertyChanged("WarningIconColorHex");
            }
        }
        public Color WarningIconColor
        {
            get { return PIKEABFMDBICBCEADJILCAJCJBKBJBKBPKLG; }
            set
            {
                if (PIKEABFMDBICBCEADJILCAJCJBKBJBKBPKLG == value)
                    return;

                PIKEABFMDBICBCEADJILCAJCJBKBJBKBPKLG = value;
                WarningIconColorHex = LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertToString(value);
                OnColorChanged("WarningIconColor");
                RaisePropertyChanged("WarningIconColor");
            }
        }
    }
}
