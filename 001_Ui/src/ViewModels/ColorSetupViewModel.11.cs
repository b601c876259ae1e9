using GalaSoft.MvvmLight;
using System.Windows.Media;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel:ViewModelBase
    {
        /// <summary>
        /// Hex text half of a text/colour pair. Every Hex/Color pair below follows the same
        /// pattern, so changes should be made to all of them together.
        /// </summary>
        public string BtnStopPressedDisabledBorderColorHex
        {
            get { return MFDADCCIMAOIBBNOOKFPLBEDNDDFDALPOJIM; }
            set
            {
                // The equality guard ends the round trip with the Color setter. Without it, each
                // side would keep setting the other.
                if (MFDADCCIMAOIBBNOOKFPLBEDNDDFDALPOJIM != value)
                {
                    // The field is stored before the colour is updated. When the Color setter
                    // writes its converted text back here, the guard sees the new value and the
                    // nested call stops, or it continues once if the converted text is spelled
                    // differently.
                    MFDADCCIMAOIBBNOOKFPLBEDNDDFDALPOJIM = value;

                    Color newColor;
                    // Text that fails to parse is still kept and announced, so the box shows what
                    // the user typed. The colour keeps its last valid value, and the two differ
                    // until valid text is entered.
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStopPressedDisabledBorderColor = newColor;

                    // Only the text property is announced here. The colour's own notification
                    // comes from the Color setter, and only when the parsed colour actually
                    // changed.
                    RaisePropertyChanged("BtnStopPressedDisabledBorderColorHex");
                }
            }
        }


        /// <summary>
        /// Colour half of the pair. Setting it rewrites the hex text in converted form, so typed
        /// text such as a different spelling of the same colour may be replaced.
        /// </summary>
        public Color BtnStopPressedDisabledBorderColor
        {
            get { return KNFPCCKLBGMNJMKLHOOJEIABILDKAEPMKOEA; }
            set
            {
                // Color compares by channel values, so assigning an identical colour does nothing.
                // No text rewrite happens and no notifications are raised.
                if (KNFPCCKLBGMNJMKLHOOJEIABILDKAEPMKOEA != value)
                {
                    // The field must be set before the Hex property is written. That write calls
                    // back into this setter through the text parse, and the guard above must then
                    // see the new colour.
                    KNFPCCKLBGMNJMKLHOOJEIABILDKAEPMKOEA = value;
                    // The converted text is routed through the Hex property rather than its field,
                    // so the text box is notified too.
                    BtnStopPressedDisabledBorderColorHex = (string)LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));

                    // This runs only for real colour changes. It is called from the Color setter
                    // alone, never from the Hex setter, so invalid text never reaches it.
                    GDGECFPJKNMBKODHGPNFOJFHIPCEKODFALHN("BtnStopPressedDisabledBorderColor");
                    RaisePropertyChanged("BtnStopPressedDisabledBorderColor");
                }
            }
        }

        /// <summary>
        /// Same text/colour pattern as the pair above.
        /// </summary>
        public string BtnStopReleasedDisabledBackgroundColorHex
        {
            get { return DEOOBLPHPGFMNBBPMFCHCDIGFEEIHOMONFCG; }
            set
            {
                if (DEOOBLPHPGFMNBBPMFCHCDIGFEEIHOMONFCG != value)
                {
                    DEOOBLPHPGFMNBBPMFCHCDIGFEEIHOMONFCG = value;
                    Color newColor;
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStopReleasedDisabledBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStopReleasedDisabledBackgroundColorHex");
                }
            }
        }

        /// <summary>
        /// Same pattern. Field first, then the text, then the notifications.
        /// </summary>
        public Color BtnStopReleasedDisabledBackgroundColor
        {
            get { return KIENMLDLMJNLLJOAMCCAMPKAODHEAGPGNGBP; }
            set
            {
                if (KIENMLDLMJNLLJOAMCCAMPKAODHEAGPGNGBP != value)
                {
                    KIENMLDLMJNLLJOAMCCAMPKAODHEAGPGNGBP = value;
                    BtnStopReleasedDisabledBackgroundColorHex = (string)LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));

                    GDGECFPJKNMBKODHGPNFOJFHIPCEKODFALHN("BtnStopReleasedDisabledBackgroundColor");
                    RaisePropertyChanged("BtnStopReleasedDisabledBackgroundColor");
                }
            }
        }
        /// <summary>
        /// Same text/colour pattern.
        /// </summary>
        public string BtnStopReleasedDisabledBorderColorHex
        {
            get { return NCFKOJONJLDBGGNLMIONJGLHLNAOJFMFEOHP; }
            set
            {
                if (NCFKOJONJLDBGGNLMIONJGLHLNAOJFMFEOHP != value)
                {
                    NCFKOJONJLDBGGNLMIONJGLHLNAOJFMFEOHP = value;
                    Color newColor;
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStopReleasedDisabledBorderColor = newColor;

                    RaisePropertyChanged("BtnStopReleasedDisabledBorderColorHex");
                }
            }
        }

        /// <summary>
        /// Same pattern as the other Color setters.
        /// </summary>
        public Color BtnStopReleasedDisabledBorderColor
        {
            get { return NGMGMPILGLIKMOGLFDGDAKBJKNOLBLCEFGDC; }
            set
            {
                if (NGMGMPILGLIKMOGLFDGDAKBJKNOLBLCEFGDC != value)
                {
                    NGMGMPILGLIKMOGLFDGDAKBJKNOLBLCEFGDC = value;
                    BtnStopReleasedDisabledBorderColorHex = (string)LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));

                    GDGECFPJKNMBKODHGPNFOJFHIPCEKODFALHN("BtnStopReleasedDisabledBorderColor");
                    RaisePropertyChanged("BtnStopReleasedDisabledBorderColor");
                }
            }
        }
        /// <summary>
        /// Same text/colour pattern.
        /// </summary>
        public string BtnStartPressedBackgroundColorHex
        {
            get { return NBEJKCEPHJJKKHPCPMLBOABMLHMEAKJFDMCA; }
            set
            {
                if (NBEJKCEPHJJKKHPCPMLBOABMLHMEAKJFDMCA != value)
                {
                    NBEJKCEPHJJKKHPCPMLBOABMLHMEAKJFDMCA = value;
                    Color newColor;
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStartPressedBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStartPressedBackgroundColorHex");
                }
            }
        }

        /// <summary>
        /// Same pattern as the other Color setters.
        /// </summary>
        public Color BtnStartPressedBackgroundColor
        {
            get { return HKKEIDOAAIBBOJBAMDHDCAPJLIEJBFICDMDC; }
            set
            {
                if (HKKEIDOAAIBBOJBAMDHDCAPJLIEJBFICDMDC != value)
                {
                    HKKEIDOAAIBBOJBAMDHDCAPJLIEJBFICDMDC = value;
                    BtnStartPressedBackgroundColorHex = (string)LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));

                    GDGECFPJKNMBKODHGPNFOJFHIPCEKODFALHN("BtnStartPressedBackgroundColor");
                    RaisePropertyChanged("BtnStartPressedBackgroundColor");
                }
            }
        }
        /// <summary>
        /// Same text/colour pattern.
        /// </summary>
        public string BtnStartPressedMouseOverBackgroundColorHex
        {
            get { return JAAKMNCEPCNNDFMOPGOFNOMEPIIBFKONLOHD; }
            set
            {
                if (JAAKMNCEPCNNDFMOPGOFNOMEPIIBFKONLOHD != value)
                {
                    JAAKMNCEPCNNDFMOPGOFNOMEPIIBFKONLOHD = value;

                    Color newColor;
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStartPressedMouseOverBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStartPressedMouseOverBackgroundColorHex");
                }
            }
        }

        /// <summary>
        /// Same pattern as the other Color setters.
        /// </summary>
        public Color BtnStartPressedMouseOverBackgroundColor
        {
            get { return MBOFOALPMJCGPNKMPGKPOFBOJGEEINMDOGAK; }
            set
            {
                if (MBOFOALPMJCGPNKMPGKPOFBOJGEEINMDOGAK != value)
                {
                    MBOFOALPMJCGPNKMPGKPOFBOJGEEINMDOGAK = value;
                    BtnStartPressedMouseOverBackgroundColorHex = (string)LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));

                    GDGECFPJKNMBKODHGPNFOJFHIPCEKODFALHN("BtnStartPressedMouseOverBackgroundColor");
                    RaisePropertyChanged("BtnStartPressedMouseOverBackgroundColor");
                }
            }
        }
        /// <summary>
        /// Same text/colour pattern.
        /// </summary>
        public string BtnStartPressedBorderColorHex
        {
            get { return NMDLJBMKDGPIKNFPMGPIHGJPOOBPAAMJHNOO; }
            set
            {
                if (NMDLJBMKDGPIKNFPMGPIHGJPOOBPAAMJHNOO != value)
                {
                    NMDLJBMKDGPIKNFPMGPIHGJPOOBPAAMJHNOO = value;

                    Color newColor;
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStartPressedBorderColor = newColor;

                    RaisePropertyChanged("BtnStartPressedBorderColorHex");
                }
            }
        }

        /// <summary>
        /// Same pattern as the other Color setters.
        /// </summary>
        public Color BtnStartPressedBorderColor
        {
            get { return FAJHCOOPJDAPLJFACGHFNOBGICKDOOEHGEML; }
            set
            {
                if (FAJHCOOPJDAPLJFACGHFNOBGICKDOOEHGEML != value)
                {
                    FAJHCOOPJDAPLJFACGHFNOBGICKDOOEHGEML = value;
                    BtnStartPressedBorderColorHex = (string)LCLJNDMHFEHAEJGADKDGKIGIAMEHGOKEJMAP.ConvertTo(value, typeof(string));

                    GDGECFPJKNMBKODHGPNFOJFHIPCEKODFALHN("BtnStartPressedBorderColor");
                    RaisePropertyChanged("BtnStartPressedBorderColor");
                }
            }
        }
        /// <summary>
        /// Same text/colour pattern. The matching Color property is declared in another part of
        /// this class.
        /// </summary>
        public string BtnStartReleasedBackgroundColorHex
        {
            get { return KIJEFAGINLCPLGHCBKPCHGOMMOKNNFDMGDEH; }
            set
            {
                if (KIJEFAGINLCPLGHCBKPCHGOMMOKNNFDMGDEH != value)
                {
                    KIJEFAGINLCPLGHCBKPCHGOMMOKNNFDMGDEH = value;

                    Color newColor;
                    if (ColorHelper.TryParseColor(value, out newColor))
                        BtnStartReleasedBackgroundColor = newColor;

                    RaisePropertyChanged("BtnStartReleasedBackgroundColorHex");
                }
            }
        }
    }
}
